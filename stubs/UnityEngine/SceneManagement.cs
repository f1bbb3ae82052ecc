// Stand-in for the Unity engine: scenes. Scene files are not written: the host fills a scene's
// content from the sceneLoaded event when the scene loads.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
	internal sealed class SceneData
	{
		public readonly string name;
		public readonly List<GameObject> roots = new List<GameObject>();
		public bool isLoaded = true;
		public SceneData(string name) { this.name = name; }
	}

	public struct Scene
	{
		internal readonly SceneData data;
		internal Scene(SceneData data) { this.data = data; }
		public string name { get { return data?.name; } }
		/// <summary>
		/// An invalid scene gives an empty array, and an unloaded scene its remaining roots, in
		/// this stub, unlike Unity, which throws an ArgumentException for a scene that is not
		/// loaded.
		/// </summary>
		public GameObject[] GetRootGameObjects() { return data?.roots.Where(g => !g.destroyed).ToArray() ?? new GameObject[0]; }
	}

	public enum LoadSceneMode { Single, Additive }

	public static class SceneManager
	{
		static readonly List<SceneData> scenes = new List<SceneData>();
		static SceneData active, loading;
		internal static SceneData DontDestroyScene = new SceneData("DontDestroyOnLoad");

		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

		public static int sceneCount { get { return scenes.Count; } }
		public static Scene GetActiveScene() { return new Scene(active); }
		public static bool SetActiveScene(Scene scene)
		{
			if (scene.data == null || !scenes.Contains(scene.data)) return false;
			active = scene.data;
			return true;
		}
		public static Scene GetSceneAt(int index) { return new Scene(scenes[index]); }
		public static Scene GetSceneByName(string name) { return new Scene(scenes.FirstOrDefault(s => s.name == name)); }

		/// <summary>Loads at the start of the next frame.</summary>
		public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) { LoadSceneAsync(sceneName, mode); }
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
		{
			return AsyncOperation.Queue(() => Load(sceneName, mode));
		}

		[Obsolete("Use SceneManager.UnloadSceneAsync.")]
		public static bool UnloadScene(string sceneName)
		{
			var s = scenes.FirstOrDefault(x => x.name == sceneName);
			if (s == null || scenes.Count == 1) return false;
			Unload(s);
			return true;
		}
		/// <summary>Unloads at the start of the next frame; null for an unknown or the last scene.</summary>
		public static AsyncOperation UnloadSceneAsync(string sceneName)
		{
			var s = scenes.FirstOrDefault(x => x.name == sceneName);
			if (s == null || scenes.Count == 1)
			{
				Debug.LogError("Unloading the last loaded scene or an unknown scene (" + sceneName + ") is not supported");
				return null;
			}
			return AsyncOperation.Queue(() => { if (scenes.Contains(s)) Unload(s); });
		}

		static void Load(string name, LoadSceneMode mode)
		{
			if (mode == LoadSceneMode.Single)
				foreach (var s in scenes.ToList()) Unload(s);
			var scene = new SceneData(name);
			scenes.Add(scene);
			if (mode == LoadSceneMode.Single || active == null) active = scene;
			loading = scene;
			try { sceneLoaded?.Invoke(new Scene(scene), mode); }
			catch (Exception e) { Player.Record(e); }
			finally { loading = null; }
		}

		static void Unload(SceneData s)
		{
			scenes.Remove(s);
			foreach (var go in s.roots.ToList()) Object.Destroy(go);
			s.isLoaded = false;
			if (active == s) active = scenes.FirstOrDefault();
		}

		/// <summary>New root objects go to the scene being loaded, else the active one.</summary>
		internal static SceneData CreationScene()
		{
			if (loading != null) return loading;
			if (active == null) scenes.Add(active = new SceneData("Untitled"));
			return active;
		}
		internal static void AddRoot(GameObject go, SceneData s) { go.scene_ = s; s.roots.Add(go); }
		internal static void RemoveRoot(GameObject go) { go.scene_?.roots.Remove(go); go.scene_ = null; }
		internal static void MoveRoot(GameObject go, SceneData s)
		{
			if (!ReferenceEquals(go.transform.parent, null)) return;
			Engine.ChangeHierarchy(go, () => { RemoveRoot(go); AddRoot(go, s); });
		}

		internal static void Clear()
		{
			foreach (var s in scenes) s.isLoaded = false;
			scenes.Clear();
			active = loading = null;
			DontDestroyScene = new SceneData("DontDestroyOnLoad");
			sceneLoaded = null;
		}
	}
}

namespace UnityEngine
{
	/// <summary>An operation that completes at the start of a later frame.</summary>
	public class AsyncOperation : YieldInstruction
	{
		static readonly List<(AsyncOperation op, long frame)> queue = new List<(AsyncOperation, long)>();
		Action work;
		public bool isDone { get; protected set; }

		internal static AsyncOperation Queue(Action work)
		{
			var op = new AsyncOperation { work = work };
			op.Enqueue();
			return op;
		}
		internal void Enqueue() { queue.Add((this, Player.frame)); }
		protected virtual void Complete() { work?.Invoke(); }

		internal static void RunQueue()
		{
			foreach (var item in queue.Where(q => q.frame < Player.frame).ToList())
			{
				queue.Remove(item);
				try { item.op.Complete(); } catch (Exception e) { Player.Record(e); }
				item.op.isDone = true;
			}
		}
		internal static void Clear() { queue.Clear(); }
	}
}
