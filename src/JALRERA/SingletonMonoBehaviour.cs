using UnityEngine;

namespace JALRERA
{
	/// <summary>
	/// シーンに一つだけ置くコンポーネントの基底.
	/// </summary>
	public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
	{
		protected static T instance;

		public static T Instance
		{
			get
			{
				if (instance == null)
				{
					instance = FindObjectOfType<T>();
				}
				return instance;
			}
		}

		protected virtual void Awake()
		{
			// The first one awake is kept; a later copy does not replace it.
			if (instance == null)
			{
				instance = this as T;
			}
		}
	}
}
