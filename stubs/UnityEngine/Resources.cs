// Stand-in for the Unity engine: Resources and AssetBundle. Assets are registered by the host
// by path (prefabs are engine assets: building them is the host's part); a missing Sprite,
// Texture2D or AudioClip is a blank placeholder named after its path.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		/// <summary>Host: registers an asset under a path such as "prefabs/DustItem". A GameObject
		/// becomes a prefab: outside every scene, never awake, copied by Instantiate.</summary>
		public static void Register(string path, Object asset)
		{
			if (asset is GameObject go) Player.MakePrefab(go);
			asset.name = path.Substring(path.LastIndexOf('/') + 1);
			assets[path] = asset;
		}

		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path, Type type)
		{
			if (assets.TryGetValue(path, out var a))
			{
				if (type.IsInstanceOfType(a)) return a;
				if (a is GameObject go && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
			}
			if (type == typeof(Sprite) || type == typeof(Texture2D) || type == typeof(Texture) || type == typeof(AudioClip))
			{
				var name = path.Substring(path.LastIndexOf('/') + 1);
				Object blank = type == typeof(Sprite) ? Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(.5f, .5f))
					: type == typeof(AudioClip) ? (Object)new AudioClip() : new Texture2D(1, 1);
				blank.name = name;
				return blank;
			}
			return null;
		}

		/// <summary>Every registered asset of type T directly or deeper under the folder.</summary>
		public static T[] LoadAll<T>(string path) where T : Object
		{
			var prefix = path.TrimEnd('/') + "/";
			return assets.Where(p => p.Key.StartsWith(prefix, StringComparison.Ordinal)).OrderBy(p => p.Key, StringComparer.Ordinal)
				.Select(p => p.Value is GameObject go && typeof(Component).IsAssignableFrom(typeof(T)) ? go.GetComponent(typeof(T)) : p.Value)
				.OfType<T>().ToArray();
		}

		public static ResourceRequest LoadAsync<T>(string path) where T : Object { return ResourceRequest.Start(() => Load(path, typeof(T))); }

		internal static void Clear() { assets.Clear(); }
	}

	public class ResourceRequest : AsyncOperation
	{
		Func<Object> load;
		public Object asset { get; private set; }
		internal static ResourceRequest Start(Func<Object> load)
		{
			var r = new ResourceRequest { load = load };
			r.Enqueue();
			return r;
		}
		protected override void Complete() { asset = load(); }
	}

	public class AssetBundleRequest : AsyncOperation
	{
		Func<Object[]> load;
		public Object asset { get { return allAssets.FirstOrDefault(); } }
		public Object[] allAssets { get; private set; } = new Object[0];
		internal static AssetBundleRequest Start(Func<Object[]> load)
		{
			var r = new AssetBundleRequest { load = load };
			r.Enqueue();
			return r;
		}
		protected override void Complete() { allAssets = load().Where(a => a != null).ToArray(); }
	}

	/// <summary>A bundle that serves the Resources assets under one folder.</summary>
	public class AssetBundle : Object
	{
		string folder;
		public static AssetBundle FromResourceFolder(string folder) { return new AssetBundle { folder = folder, name = folder }; }
		public T LoadAsset<T>(string name) where T : Object { return Resources.Load<T>(folder + "/" + name); }
		public T[] LoadAllAssets<T>() where T : Object { return Resources.LoadAll<T>(folder); }
		public AssetBundleRequest LoadAssetAsync<T>(string name) where T : Object { return AssetBundleRequest.Start(() => new Object[] { LoadAsset<T>(name) }); }
		public AssetBundleRequest LoadAllAssetsAsync<T>() where T : Object { return AssetBundleRequest.Start(() => LoadAllAssets<T>()); }
	}
}
