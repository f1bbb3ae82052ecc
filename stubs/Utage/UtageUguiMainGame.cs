// Stand-in for Utage's main game view (uGUI) in the game's build. Opening the view activates it
// and starts a scenario on its AdvEngine; Close deactivates it.
using UnityEngine;

namespace Utage
{
	/// <summary>The title view beside the main game view.</summary>
	public class UtageUguiTitle : MonoBehaviour
	{
	}

	public class UtageUguiMainGame : MonoBehaviour
	{
		public UtageUguiTitle title;

		[SerializeField]
		AdvEngine engine;

		/// <summary>The engine it was given, else the one in the scene, else one added to this object.</summary>
		public AdvEngine Engine
		{
			get
			{
				if (engine == null) engine = FindObjectOfType<AdvEngine>();
				if (engine == null) engine = gameObject.AddComponent<AdvEngine>();
				return engine;
			}
		}

		/// <summary>True once the view has its engine (nothing else needs loading here).</summary>
		public bool isInit { get; private set; }

		protected virtual void Awake()
		{
			if (title == null)
			{
				var titleObject = new GameObject("Title");
				titleObject.transform.SetParent(transform, false);
				title = titleObject.AddComponent<UtageUguiTitle>();
			}
			isInit = Engine != null;
		}

		/// <summary>Opens the view and starts the scenario from the beginning.</summary>
		public void OpenStartGame()
		{
			gameObject.SetActive(true);
			Engine.StartGame();
		}

		/// <summary>Opens the view and starts the scenario at the label.</summary>
		public void OpenStartLabel(string label)
		{
			gameObject.SetActive(true);
			Engine.JumpScenario(label);
		}

		/// <summary>Closes the view.</summary>
		public virtual void Close()
		{
			gameObject.SetActive(false);
		}
	}
}
