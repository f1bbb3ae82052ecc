/*
 * Common MonoBehaviour base for scenes, with an empty virtual Awake for subclasses to override.
 */
using UnityEngine;

namespace JALRERA.TorveLix
{
	/// <summary>
	/// シーンの基底.
	/// </summary>
	public class BaseScene : MonoBehaviour
	{
		protected virtual void Awake()
		{
		}
	}
}
