// Stand-in for Utage's system UI (the loading indicator) in the game's build: it keeps which
// objects asked for the indicator; it shows while any of them still does.
using System.Collections.Generic;
using UnityEngine;

namespace Utage
{
	public class SystemUi : MonoBehaviour
	{
		static SystemUi instance;

		readonly List<object> indicatorRequests = new List<object>();

		/// <summary>The system UI in the scene, or null when there is none.</summary>
		public static SystemUi GetInstance()
		{
			if (instance == null) instance = FindObjectOfType<SystemUi>();
			return instance;
		}

		void Awake()
		{
			if (instance == null) instance = this;
		}

		public void StartIndicator(object requester)
		{
			if (!indicatorRequests.Contains(requester)) indicatorRequests.Add(requester);
		}

		public void StopIndicator(object requester)
		{
			indicatorRequests.Remove(requester);
		}
	}
}
