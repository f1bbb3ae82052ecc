// Stand-in for the Unity engine: the object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour) with Unity's destroy, instantiate, find and message rules.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		internal string m_Name = string.Empty;

		public string name
		{
			get { return this is Component c && !ReferenceEquals(c._go, null) ? c._go.m_Name : m_Name; }
			set { if (this is Component c && !ReferenceEquals(c._go, null)) c._go.m_Name = value; else m_Name = value; }
		}

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object other) { return ReferenceEquals(this, other) || (other == null && destroyed); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		/// <summary>
		/// Gives the bare name here, unlike Unity, whose ToString adds the object's type in
		/// parentheses after the name.
		/// </summary>
		public override string ToString() { return name; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		/// <summary>Destroys at once, or after t seconds of frame time.</summary>
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			// A zero delay destroys the object at once in this stub, unlike Unity, which holds
			// back the actual destruction until after the current Update loop.
			if (t > 0) { Engine.Schedule(t, () => Destroy(obj)); return; }
			if (obj is GameObject go) Engine.DestroyGameObject(go);
			else if (obj is Transform tr) Engine.DestroyGameObject(tr.gameObject);
			else if (obj is Component c) Engine.DestroyComponent(c);
			else obj.destroyed = true;
		}
		public static void DestroyObject(Object obj) { Destroy(obj, 0f); }
		public static void DestroyObject(Object obj, float t) { Destroy(obj, t); }

		public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Instantiate(original, null); }

		/// <summary>Moves a root object (or a component's root) to the scene that outlives scene loads.</summary>
		public static void DontDestroyOnLoad(Object target)
		{
			var go = target as GameObject ?? (target as Component)?.gameObject;
			if (IsNull(go)) return;
			var root = go.transform.root.gameObject;
			SceneManager.MoveRoot(root, SceneManager.DontDestroyScene);
		}

		public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }
		/// <summary>Components of type T (or GameObjects) on active objects in loaded scenes, in creation order.</summary>
		public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
		public static Object[] FindObjectsOfType(Type type)
		{
			var list = new List<Object>();
			foreach (var go in Engine.AllGameObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) list.Add(go);
				foreach (var c in go.components) if (!c.destroyed && type.IsInstanceOfType(c)) list.Add(c);
			}
			return list.ToArray();
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal Transform _transform;
		internal readonly List<Component> components = new List<Component>();
		internal bool _activeSelf = true;
		internal bool isAsset;
		internal SceneData scene_;
		internal long order;

		public GameObject(string name) : this(name, true) { }
		public GameObject(string name, params Type[] components) : this(name, true)
		{
			foreach (var t in components) AddComponent(t);
		}
		internal GameObject(string name, bool inScene)
		{
			m_Name = name;
			order = Engine.NextOrder();
			_transform = new Transform();
			Engine.Attach(this, _transform);
			Engine.Register(this);
			if (inScene) SceneManager.AddRoot(this, SceneManager.CreationScene());
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return _transform; } }
		public int layer { get; set; }
		public bool activeSelf { get { return _activeSelf; } }
		public bool activeInHierarchy
		{
			get
			{
				if (destroyed || !_activeSelf) return false;
				var p = _transform._parent;
				if (!ReferenceEquals(p, null)) return p.gameObject.activeInHierarchy;
				return !isAsset && scene_ != null && scene_.isLoaded;
			}
		}

		public void SetActive(bool value)
		{
			if (destroyed || _activeSelf == value) return;
			Engine.ChangeHierarchy(this, () => _activeSelf = value);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type) { return Engine.AddComponent(this, type); }

		public T GetComponent<T>() { return components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault(); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
		public T[] GetComponents<T>() { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
		/// <summary>This object's and its descendants' components, active objects only unless includeInactive.</summary>
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var list = new List<T>();
			foreach (var go in _transform.SelfAndDescendants())
				if (includeInactive || go.activeInHierarchy) list.AddRange(go.GetComponents<T>());
			return list.ToArray();
		}

		/// <summary>The first active object with this name (or "a/b" path) in the loaded scenes.</summary>
		public static GameObject Find(string name)
		{
			foreach (var go in Engine.AllGameObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (name.Contains("/"))
				{
					var parts = name.Trim('/').Split('/');
					if (go.m_Name != parts[0] || !ReferenceEquals(go._transform._parent, null)) continue;
					var t = go._transform.Find(string.Join("/", parts.Skip(1)));
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				else if (go.m_Name == name) return go;
			}
			return null;
		}

		/// <summary>Calls the named method (private ones too) on every MonoBehaviour of this object.</summary>
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			// Components of inactive objects receive the message too in this stub, unlike Unity,
			// which sends no messages to inactive objects.
			bool received = false;
			foreach (var c in components.ToArray())
			{
				if (c.destroyed || !(c is MonoBehaviour mb)) continue;
				var m = Engine.FindMethod(mb.GetType(), methodName);
				if (m == null) continue;
				received = true;
				var ps = m.GetParameters();
				object[] args = ps.Length == 0 ? null : new[] { value ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
				try { m.Invoke(mb, args); }
				catch (TargetInvocationException e) { throw e.InnerException; }
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		internal GameObject _go;
		public GameObject gameObject { get { return _go; } }
		public Transform transform { get { return _go._transform; } }
		public T GetComponent<T>() { return _go.GetComponent<T>(); }
		public T[] GetComponents<T>() { return _go.GetComponents<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return _go.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return _go.GetComponentsInChildren<T>(includeInactive); }
	}

	public class Behaviour : Component
	{
		internal bool _enabled = true;
		internal bool awoken, started, onEnableCalled;

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value || destroyed) return;
				_enabled = value;
				if (!ReferenceEquals(_go, null) && _go.activeInHierarchy) Engine.EnabledChanged(this);
			}
		}
		public bool isActiveAndEnabled { get { return !destroyed && _enabled && _go.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public void StopAllCoroutines() { Engine.StopCoroutines(this); }
		/// <summary>Calls the named method of this behaviour after time seconds of frame time.</summary>
		public void Invoke(string methodName, float time)
		{
			Engine.Schedule(time, () =>
			{
				var m = Engine.FindMethod(GetType(), methodName);
				if (m != null) Engine.Call(this, m, null);
				else Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called.");
			}, this);
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute
	{
		/// <summary>
		/// The header text is dropped in this stub, unlike Unity, which keeps it in a public header
		/// field.
		/// </summary>
		public HeaderAttribute(string header) { }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}
}
