// Stand-in for the Unity engine: UnityEvent, the event system and the UI components (state
// only: nothing is drawn).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	/// <summary>Listeners run in the order they were added. Instantiate copies the listeners bound
	/// to objects (rebinding those inside the copied hierarchy); lambdas added at run time stay
	/// with the original, as the engine's runtime listeners do.</summary>
	[Serializable]
	public abstract class UnityEventBase
	{
		internal readonly List<Delegate> listeners = new List<Delegate>();
		internal UnityEventBase CloneWith(Func<object, object> remap)
		{
			var copy = (UnityEventBase)Activator.CreateInstance(GetType(), true);
			foreach (var d in listeners)
			{
				if (!(d.Target is Object)) continue;
				var target = remap(d.Target);
				copy.listeners.Add(ReferenceEquals(target, d.Target) ? d : Delegate.CreateDelegate(d.GetType(), target, d.Method));
			}
			return copy;
		}
		public void RemoveAllListeners() { listeners.Clear(); }
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void Invoke() { foreach (UnityAction l in listeners.ToArray()) l(); }
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> l in listeners.ToArray()) l(arg0); }
	}
}

namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour
	{
		public virtual bool IsActive() { return isActiveAndEnabled; }
	}

	/// <summary>While the current event system is disabled no tap reaches the UI (see Player.Tap).</summary>
	public class EventSystem : UIBehaviour
	{
		public static EventSystem current { get; set; }
		void OnEnable() { current = this; }
	}

	public class BaseEventData { }
	public class PointerEventData : BaseEventData
	{
		/// <summary>
		/// The event system argument is dropped and the event carries no pointer data in this stub,
		/// unlike Unity, where PointerEventData holds the position, the button and the event
		/// system.
		/// </summary>
		public PointerEventData(EventSystem eventSystem) { }
	}

	public interface IPointerClickHandler
	{
		void OnPointerClick(PointerEventData eventData);
	}
}

namespace UnityEngine.UI
{
	public class Graphic : UIBehaviour
	{
		[SerializeField] protected Color m_Color = Color.white;
		public virtual Color color { get { return m_Color; } set { m_Color = value; } }
	}

	public class MaskableGraphic : Graphic { }

	public class Text : MaskableGraphic
	{
		[SerializeField] protected string m_Text = string.Empty;
		public virtual string text { get { return m_Text; } set { m_Text = value ?? string.Empty; } }
	}

	public class Image : MaskableGraphic
	{
		[SerializeField] Sprite m_Sprite;
		[SerializeField] float m_FillAmount = 1f;
		public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
		public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
	}

	public class RawImage : MaskableGraphic { }

	public class Selectable : UIBehaviour
	{
		[SerializeField] bool m_Interactable = true;
		public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
		/// <summary>
		/// Reads only this component's own flag in this stub, unlike Unity, which also honours
		/// parent CanvasGroups that block interaction.
		/// </summary>
		public virtual bool IsInteractable() { return m_Interactable; }
	}

	public class Button : Selectable, IPointerClickHandler
	{
		[Serializable] public class ButtonClickedEvent : UnityEvent { }
		[SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
		public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }

		/// <summary>A click reaches onClick only on an active, enabled, interactable button.</summary>
		public virtual void OnPointerClick(PointerEventData eventData)
		{
			// The event data is never checked in this stub, unlike Unity, whose Button acts only
			// on a left-button click.
			if (!IsActive() || !IsInteractable()) return;
			m_OnClick.Invoke();
		}
	}

	public class Toggle : Selectable, IPointerClickHandler
	{
		[Serializable] public class ToggleEvent : UnityEvent<bool> { }
		[SerializeField] bool m_IsOn;
		[SerializeField] public ToggleEvent onValueChanged = new ToggleEvent();
		public bool isOn
		{
			get { return m_IsOn; }
			set { if (m_IsOn == value) return; m_IsOn = value; onValueChanged.Invoke(value); }
		}
		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (!IsActive() || !IsInteractable()) return;
			isOn = !isOn;
		}
	}

	public class InputField : Selectable
	{
		[Serializable] public class SubmitEvent : UnityEvent<string> { }
		[SerializeField] string m_Text = string.Empty;
		[SerializeField] SubmitEvent m_OnEndEdit = new SubmitEvent();
		/// <summary>
		/// Setting text only stores it in this stub, unlike Unity, which applies the field's
		/// character limit and validation and raises onValueChanged.
		/// </summary>
		public string text { get { return m_Text; } set { m_Text = value ?? string.Empty; } }
		public SubmitEvent onEndEdit { get { return m_OnEndEdit; } set { m_OnEndEdit = value; } }
	}

	public class ScrollRect : UIBehaviour
	{
		[SerializeField] public float verticalNormalizedPosition = 1f;
	}

	public class LayoutElement : UIBehaviour
	{
		[SerializeField] public float minWidth = -1;
	}

	public class BaseMeshEffect : UIBehaviour { }

	public class Shadow : BaseMeshEffect
	{
		[SerializeField] Color m_EffectColor = new Color(0, 0, 0, .5f);
		public Color effectColor { get { return m_EffectColor; } set { m_EffectColor = value; } }
	}

	public class Outline : Shadow { }
}
