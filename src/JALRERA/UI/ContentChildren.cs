/*
 * Base for UI pieces that are re-parented at runtime. It caches the RectTransform and normalises
 * scale and position on attach.
 */
using UnityEngine;
using JALRERA.Utility;
using System.Linq;
using UnityEngine.UI;

namespace JALRERA.UI
{
	public class ContentChildren : MonoBehaviour
	{
		protected RectTransform rectTransform;

		/// <summary>
		/// A subclass that overrides this must call base.Awake, or rectTransform stays null and
		/// SetParent fails.
		/// </summary>
		protected virtual void Awake()
		{
			rectTransform = GetComponent<RectTransform>();
		}

		public void SetParent(Transform t) 
		{
			rectTransform.SetParent(t);
			rectTransform.localScale = Vector3.one;
			rectTransform.localPosition = Vector3.zero;
		}

		/// <summary>
		/// GetComponentsInChildren also returns this object's own T components, and by default only
		/// those on active objects.
		/// </summary>
		protected void EnableSetChildrens<T>(bool isEnable) where T : MonoBehaviour
		{
			GetComponentsInChildren<T>().ToList().ForEach(component => { component.enabled = isEnable; });
		}
	}
}
