// Stand-in for the Unity engine: the frame loop, driven by the host program or a test through
// Player (not a Unity API), with Time and Input.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	/// <summary>The host's handle on the engine: frames, simulated time, input (taps, keys,
	/// typing), pause and quit.</summary>
	public static class Player
	{
		public const float DefaultDeltaTime = 1f / 30f;
		internal static long frame;
		static readonly List<(long frame, float at, Action action)> posted = new List<(long, float, Action)>();

		/// <summary>True once the application has quit; the loop then runs no more frames.</summary>
		public static bool IsQuit { get; private set; }
		/// <summary>Exceptions the engine caught in the game's callbacks, oldest first.</summary>
		public static List<Exception> Exceptions { get; } = new List<Exception>();
		/// <summary>Every message written through Debug, oldest first ("Error: ..." for errors).</summary>
		public static List<string> Logs { get; } = new List<string>();

		/// <summary>Advances one frame: pending loads, Start, Update, coroutines, timers, LateUpdate,
		/// end-of-frame coroutines.</summary>
		public static void Step(float deltaTime = DefaultDeltaTime)
		{
			if (IsQuit) return;
			frame++;
			WWW.WaitForPending();
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Input.BeginFrame();
			AsyncOperation.RunQueue();
			RunPosted();
			Engine.RunStarts();
			Engine.RunUpdates("Update");
			Engine.RunCoroutines(false);
			Engine.RunTimers();
			Engine.RunUpdates("LateUpdate");
			Engine.RunCoroutines(true);
			Input.EndFrame();
		}

		/// <summary>Runs frames for the given span of simulated time, or until the app quits.</summary>
		public static void Run(float seconds, float deltaTime = DefaultDeltaTime)
		{
			var end = Time.time + seconds - 1e-4f;
			while (!IsQuit && Time.time < end) Step(deltaTime);
		}

		/// <summary>Runs frames until the condition holds (true) or the time is up (false).</summary>
		public static bool RunUntil(Func<bool> condition, float maxSeconds = 60f, float deltaTime = DefaultDeltaTime)
		{
			var end = Time.time + maxSeconds;
			while (!condition())
			{
				if (IsQuit || Time.time >= end) return false;
				Step(deltaTime);
			}
			return true;
		}

		/// <summary>Sends OnApplicationPause(paused) to every behaviour, as the OS pausing or resuming the app.</summary>
		public static void Pause(bool paused) { Engine.Broadcast("OnApplicationPause", paused); }

		/// <summary>Sends OnApplicationQuit to every behaviour and stops the loop.</summary>
		public static void Quit()
		{
			if (IsQuit) return;
			Engine.Broadcast("OnApplicationQuit");
			IsQuit = true;
		}

		public static void PressKey(KeyCode key) { Input.Press(key); }
		public static void PressMouseButton(int button) { Input.PressMouse(button); }
		public static Vector3 MousePosition { get { return Input.mousePosition; } set { Input.mousePosition = value; } }
		public static void Seed(int seed) { Random.rng = new System.Random(seed); }

		/// <summary>Taps a UI object the way the event system does: nothing happens while the
		/// current EventSystem is disabled; otherwise its click handlers run.</summary>
		public static void Tap(Component target) { Tap(target.gameObject); }
		public static void Tap(GameObject target)
		{
			if (EventSystem.current != null && !EventSystem.current.isActiveAndEnabled) return;
			if (!target.activeInHierarchy) return;
			foreach (var h in target.GetComponents<IPointerClickHandler>()) h.OnPointerClick(new PointerEventData(EventSystem.current));
		}

		/// <summary>Types the text into the input field on screen and ends the edit with it, as a
		/// keyboard's Done does; false when no input field is on screen.</summary>
		public static bool Type(string text)
		{
			var field = Object.FindObjectOfType<UI.InputField>();
			if (field == null) return false;
			field.text = text;
			field.onEndEdit.Invoke(field.text);
			return true;
		}

		/// <summary>Runs an action on the main loop on a later frame (a native callback arriving).</summary>
		public static void Post(Action action, float delay = 0f) { posted.Add((frame, Time.time + delay, action)); }
		static void RunPosted()
		{
			foreach (var p in posted.Where(p => p.frame < frame && p.at <= Time.time + 1e-5f).ToList())
			{
				posted.Remove(p);
				try { p.action(); } catch (Exception e) { Record(e); }
			}
		}

		/// <summary>Makes a GameObject hierarchy a prefab asset: outside every scene and never
		/// awake; Instantiate makes live copies of it.</summary>
		public static void MakePrefab(GameObject go)
		{
			if (!ReferenceEquals(go.transform.parent, null)) go.transform.SetParent(null);
			Engine.ChangeHierarchy(go, () => { SceneManager.RemoveRoot(go); go.isAsset = true; go._activeSelf = true; });
		}

		/// <summary>Destroys every object and scene and clears time, input, timers, resources and
		/// logs; PlayerPrefs are read again from the data folder.</summary>
		public static void Reset()
		{
			IsQuit = true;
			Engine.Clear();
			SceneManager.Clear();
			AsyncOperation.Clear();
			Resources.Clear();
			WWW.Clear();
			posted.Clear();
			PlayerPrefs.Reload();
			Application.Reset();
			Input.Reset();
			EventSystem.current = null;
			Exceptions.Clear();
			Logs.Clear();
			frame = 0;
			Time.time = 0;
			Time.deltaTime = DefaultDeltaTime;
			IsQuit = false;
		}

		internal static void Record(Exception e)
		{
			Exceptions.Add(e);
			Debug.LogException(e);
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; } = Player.DefaultDeltaTime;
		public static float time { get; internal set; }
	}

	public enum KeyCode { Escape = 27 }

	public static class Input
	{
		static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>(), keys = new HashSet<KeyCode>();
		static readonly HashSet<int> pendingMouse = new HashSet<int>(), mouse = new HashSet<int>();
		public static Vector3 mousePosition { get; internal set; }

		/// <summary>A pressed key goes down and up within the next frame.</summary>
		public static bool GetKeyUp(KeyCode key) { return keys.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return mouse.Contains(button); }

		internal static void Press(KeyCode key) { pendingKeys.Add(key); }
		internal static void PressMouse(int button) { pendingMouse.Add(button); }
		internal static void BeginFrame()
		{
			keys.UnionWith(pendingKeys); pendingKeys.Clear();
			mouse.UnionWith(pendingMouse); pendingMouse.Clear();
		}
		internal static void EndFrame() { keys.Clear(); mouse.Clear(); }
		internal static void Reset() { pendingKeys.Clear(); keys.Clear(); pendingMouse.Clear(); mouse.Clear(); mousePosition = Vector3.zero; }
	}
}
