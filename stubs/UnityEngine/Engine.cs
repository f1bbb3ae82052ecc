// Stand-in for the Unity engine: the object registry, the lifecycle (Awake, OnEnable, Start,
// Update, OnDisable, OnDestroy), Instantiate's deep copy, coroutines and timers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	internal static class Engine
	{
		static readonly List<GameObject> gameObjects = new List<GameObject>();
		static readonly List<Behaviour> pendingStart = new List<Behaviour>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<Timer> timers = new List<Timer>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static long order;

		class Timer { public float at; public Action action; public object owner; }

		internal static long NextOrder() { return ++order; }
		internal static void Register(GameObject go) { gameObjects.Add(go); }
		internal static IEnumerable<GameObject> AllGameObjects()
		{
			gameObjects.RemoveAll(g => g.destroyed);
			return gameObjects.ToArray();
		}
		internal static void Attach(GameObject go, Component c)
		{
			c._go = go;
			go.components.Add(c);
		}

		// ---- messages --------------------------------------------------------------------

		/// <summary>The most derived method of that name, private ones and base classes' included.</summary>
		internal static MethodInfo FindMethod(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out var m)) return m;
			for (var t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethod)
					.OrderBy(x => x.GetParameters().Length).FirstOrDefault();
			methods[(type, name)] = m;
			return m;
		}

		/// <summary>Runs an engine callback; an exception is logged and recorded, as the engine does.</summary>
		internal static object Call(object target, MethodInfo m, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Player.Record(e.InnerException); }
			return null;
		}
		internal static void Message(Behaviour b, string name, params object[] args)
		{
			if (!(b is MonoBehaviour)) return;
			var m = FindMethod(b.GetType(), name);
			if (m == null) return;
			var result = Call(b, m, m.GetParameters().Length == 0 ? null : args);
			if (result is IEnumerator e && b is MonoBehaviour mb && !b.destroyed) StartCoroutine(mb, e);
		}

		// ---- activation ------------------------------------------------------------------

		/// <summary>Applies a change to the hierarchy and raises Awake/OnEnable/OnDisable where the
		/// active state of the objects under root changed.</summary>
		internal static void ChangeHierarchy(GameObject root, Action change)
		{
			var nodes = root.transform.SelfAndDescendants().ToList();
			var before = nodes.Select(n => n.activeInHierarchy).ToList();
			change();
			for (int i = 0; i < nodes.Count; i++)
			{
				var go = nodes[i];
				if (go.destroyed) continue;
				bool now = go.activeInHierarchy;
				if (!before[i] && now) Activate(go);
				else if (before[i] && !now) Deactivate(go);
			}
		}

		static void Activate(GameObject go)
		{
			foreach (var c in go.components.ToArray())
			{
				if (!go.activeInHierarchy) return;
				if (c is Behaviour b && !b.destroyed) Wake(b);
			}
		}
		static void Wake(Behaviour b)
		{
			if (!b.awoken) { b.awoken = true; Message(b, "Awake"); }
			if (b.destroyed || !b._enabled || !b._go.activeInHierarchy || b.onEnableCalled) return;
			b.onEnableCalled = true;
			Message(b, "OnEnable");
			if (!b.started && !pendingStart.Contains(b)) pendingStart.Add(b);
		}
		static void Deactivate(GameObject go)
		{
			foreach (var c in go.components.ToArray())
			{
				if (!(c is Behaviour b) || b.destroyed) continue;
				if (b.onEnableCalled) { b.onEnableCalled = false; Message(b, "OnDisable"); }
				if (b is MonoBehaviour mb) StopCoroutines(mb);
			}
		}
		internal static void EnabledChanged(Behaviour b)
		{
			if (b._enabled) Wake(b);
			else if (b.onEnableCalled) { b.onEnableCalled = false; Message(b, "OnDisable"); }
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (go.GetComponent(rc.m_Type0) == null) AddComponent(go, rc.m_Type0);
			if (type == typeof(RectTransform) && !(go._transform is RectTransform)) return ReplaceTransform(go);
			if (typeof(Transform).IsAssignableFrom(type)) return go._transform;
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(go, c);
			if (c is Behaviour b && go.activeInHierarchy) Wake(b);
			return c;
		}
		static RectTransform ReplaceTransform(GameObject go)
		{
			var old = go._transform;
			var rt = new RectTransform { m_LocalPosition = old.m_LocalPosition, m_LocalScale = old.m_LocalScale, _parent = old._parent };
			rt._children.AddRange(old._children);
			foreach (var ch in rt._children) ch._parent = rt;
			if (!ReferenceEquals(old._parent, null)) old._parent._children[old._parent._children.IndexOf(old)] = rt;
			go.components[go.components.IndexOf(old)] = rt;
			rt._go = go;
			go._transform = rt;
			old.destroyed = true;
			return rt;
		}

		// ---- destruction -----------------------------------------------------------------

		internal static void DestroyGameObject(GameObject go)
		{
			if (go.destroyed) return;
			var nodes = go.transform.SelfAndDescendants().ToList();
			foreach (var n in nodes)
				foreach (var c in n.components.ToArray())
					if (c is Behaviour b && !b.destroyed)
					{
						if (b.onEnableCalled) { b.onEnableCalled = false; Message(b, "OnDisable"); }
						if (b.awoken) Message(b, "OnDestroy");
					}
			var p = go._transform._parent;
			if (!ReferenceEquals(p, null)) p._children.Remove(go._transform);
			else SceneManager.RemoveRoot(go);
			foreach (var n in nodes)
			{
				n.destroyed = true;
				foreach (var c in n.components)
				{
					c.destroyed = true;
					if (c is MonoBehaviour mb) { StopCoroutines(mb); CancelScheduled(mb); }
				}
			}
		}
		internal static void DestroyComponent(Component c)
		{
			if (c is Behaviour b)
			{
				if (b.onEnableCalled) { b.onEnableCalled = false; Message(b, "OnDisable"); }
				if (b.awoken) Message(b, "OnDestroy");
				if (b is MonoBehaviour mb) { StopCoroutines(mb); CancelScheduled(mb); }
			}
			c.destroyed = true;
			c._go.components.Remove(c);
		}

		// ---- Instantiate -----------------------------------------------------------------

		/// <summary>Copies the object's whole hierarchy. Serialized fields (public or
		/// [SerializeField]) are copied; references to objects inside the copied hierarchy, also in
		/// lists and in UnityEvent listeners bound to them, point to the copies.</summary>
		internal static Object Instantiate(Object original, Transform parent)
		{
			var srcGo = original as GameObject ?? (original as Component)?.gameObject;
			if (ReferenceEquals(srcGo, null))
			{
				// Objects that are neither a GameObject nor a component are copied member by
				// member here, so lists and other reference fields are shared with the original,
				// whereas Unity copies their serialized fields.
				var copy = (Object)original.GetType().GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
				copy.destroyed = false;
				return copy;
			}
			var map = new Dictionary<Object, Object>(ReferenceComparer.Instance);
			var root = CloneTree(srcGo, map);
			root.m_Name = srcGo.m_Name + "(Clone)";
			foreach (var pair in map.ToList())
				if (pair.Key is Component sc) CopyFields(sc, (Component)pair.Value, map);
			if (parent != null)
				ChangeHierarchy(root, () => { root._transform._parent = parent; parent._children.Add(root._transform); });
			else
				ChangeHierarchy(root, () => SceneManager.AddRoot(root, SceneManager.CreationScene()));
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.m_Name, false) { _activeSelf = src._activeSelf, layer = src.layer };
			map[src] = go;
			foreach (var c in src.components)
			{
				if (c.destroyed) continue;
				Component nc;
				if (c is Transform)
				{
					if (c is RectTransform) ReplaceTransform(go);
					nc = go._transform;
				}
				else
				{
					nc = (Component)Activator.CreateInstance(c.GetType(), true);
					Attach(go, nc);
					if (c is Behaviour b) ((Behaviour)nc)._enabled = b._enabled;
				}
				map[c] = nc;
			}
			foreach (var child in src._transform._children)
			{
				var cgo = CloneTree(child.gameObject, map);
				cgo._transform._parent = go._transform;
				go._transform._children.Add(cgo._transform);
			}
			return go;
		}

		static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			for (var t = type; t != null && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && (f.Attributes & FieldAttributes.NotSerialized) == 0 && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))
						&& !typeof(Delegate).IsAssignableFrom(f.FieldType))
						yield return f;
		}

		static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
		{
			foreach (var f in SerializedFields(src.GetType()))
			{
				bool ok;
				var v = CopyValue(f.GetValue(src), f.FieldType, map, out ok);
				if (ok) f.SetValue(dst, v);
			}
		}

		static object CopyValue(object v, Type type, Dictionary<Object, Object> map, out bool ok)
		{
			ok = true;
			if (v == null) return null;
			if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type.IsValueType) return v;
			if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
			if (v is UnityEventBase ev) return ev.CloneWith(x => x is Object xo && map.TryGetValue(xo, out var xm) ? xm : x);
			if (type.IsArray)
			{
				var src = (Array)v;
				var arr = Array.CreateInstance(type.GetElementType(), src.Length);
				for (int i = 0; i < src.Length; i++) arr.SetValue(CopyValue(src.GetValue(i), type.GetElementType(), map, out _), i);
				return arr;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				var et = type.GetGenericArguments()[0];
				var list = (IList)Activator.CreateInstance(type);
				foreach (var e in (IList)v) list.Add(CopyValue(e, et, map, out _));
				return list;
			}
			if (type.IsClass && (type.Attributes & TypeAttributes.Serializable) != 0 && !typeof(IEnumerable).IsAssignableFrom(type))
			{
				var copy = Activator.CreateInstance(v.GetType(), true);
				CopyFields(v, copy, map);
				return copy;
			}
			ok = false;
			return null;
		}

		sealed class ReferenceComparer : IEqualityComparer<Object>
		{
			public static readonly ReferenceComparer Instance = new ReferenceComparer();
			public bool Equals(Object a, Object b) { return ReferenceEquals(a, b); }
			public int GetHashCode(Object o) { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o); }
		}

		// ---- the frame -------------------------------------------------------------------

		internal static void RunStarts()
		{
			while (true)
			{
				var ready = pendingStart.Where(b => b.destroyed || b.isActiveAndEnabled).ToList();
				if (ready.Count == 0) break;
				pendingStart.RemoveAll(ready.Contains);
				foreach (var b in ready)
				{
					if (b.destroyed || b.started || !b.isActiveAndEnabled) continue;
					b.started = true;
					Message(b, "Start");
				}
			}
			pendingStart.RemoveAll(b => b.destroyed);
		}

		internal static void RunUpdates(string message)
		{
			foreach (var go in AllGameObjects())
			{
				if (!go.activeInHierarchy) continue;
				foreach (var c in go.components.ToArray())
					if (c is Behaviour b && b.started && b.isActiveAndEnabled) Message(b, message);
			}
		}

		internal static void Broadcast(string message, params object[] args)
		{
			foreach (var go in AllGameObjects())
				if (go.activeInHierarchy)
					foreach (var c in go.components.ToArray())
						if (c is Behaviour b && !b.destroyed && b.awoken) Message(b, message, args);
		}

		internal static void Schedule(float delay, Action action, object owner = null)
		{
			timers.Add(new Timer { at = Time.time + delay, action = action, owner = owner });
		}
		internal static void CancelScheduled(object owner) { timers.RemoveAll(t => ReferenceEquals(t.owner, owner)); }
		internal static void RunTimers()
		{
			foreach (var t in timers.Where(t => t.at <= Time.time + 1e-5f).ToList())
			{
				if (!timers.Remove(t)) continue;
				try { t.action(); } catch (Exception e) { Player.Record(e); }
			}
		}

		// ---- coroutines ------------------------------------------------------------------

		internal sealed class Routine
		{
			public MonoBehaviour owner;
			public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
			public object wait;
			public float waitUntil;
			public long frame;
			public Coroutine handle;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator e)
		{
			var r = new Routine { owner = owner, handle = new Coroutine() };
			// For an inactive or destroyed owner, this stub silently returns a finished handle,
			// whereas Unity logs an error when a coroutine is started on an inactive object.
			if (e == null || owner.destroyed || !owner.gameObject.activeInHierarchy) { r.handle.done = true; return r.handle; }
			r.stack.Push(e);
			routines.Add(r);
			Advance(r);
			return r.handle;
		}
		internal static void StopCoroutines(MonoBehaviour mb) { foreach (var r in routines.Where(r => ReferenceEquals(r.owner, mb)).ToList()) Finish(r); }
		static void Finish(Routine r) { routines.Remove(r); r.handle.done = true; }

		static void Advance(Routine r)
		{
			while (r.stack.Count > 0)
			{
				var e = r.stack.Peek();
				bool moved;
				try { moved = e.MoveNext(); }
				catch (Exception ex) { Player.Record(ex); Finish(r); return; }
				if (!routines.Contains(r)) return;
				if (!moved) { r.stack.Pop(); continue; }
				var cur = e.Current;
				if (cur is IEnumerator nested && !(cur is CustomYieldInstruction)) { r.stack.Push(nested); continue; }
				r.wait = cur;
				r.frame = Player.frame;
				if (cur is WaitForSeconds w) r.waitUntil = Time.time + w.seconds;
				return;
			}
			Finish(r);
		}

		/// <summary>Resumes the coroutines whose wait is over; endOfFrame resumes WaitForEndOfFrame.</summary>
		internal static void RunCoroutines(bool endOfFrame)
		{
			foreach (var r in routines.ToList())
			{
				if (!routines.Contains(r)) continue;
				if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) { Finish(r); continue; }
				if (Ready(r, endOfFrame)) Advance(r);
			}
		}
		static bool Ready(Routine r, bool endOfFrame)
		{
			var w = r.wait;
			if (w is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame || Player.frame <= r.frame) return false;
			if (w is WaitForSeconds) return Time.time + 1e-5f >= r.waitUntil;
			if (w is Coroutine c) return c.done;
			if (w is AsyncOperation op) return op.isDone;
			if (w is CustomYieldInstruction cy) return !cy.keepWaiting;
			return true;
		}

		internal static void Clear()
		{
			foreach (var go in AllGameObjects().Where(g => ReferenceEquals(g._transform._parent, null)))
				DestroyGameObject(go);
			gameObjects.Clear();
			pendingStart.Clear();
			routines.Clear();
			timers.Clear();
		}
	}

	public class YieldInstruction { }
	public sealed class Coroutine : YieldInstruction { internal bool done; }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}
}
