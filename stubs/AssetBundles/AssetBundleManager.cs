// Stand-in for the AssetBundleManager scripts (AssetBundles namespace) in the game's build.
// The manager works only when a scene holds one. Its "download" requests the source URL (the
// platform's folder under the URL given) with WWW: a source that is missing or cannot be fetched
// calls the error callback, otherwise progress and then done are called. The answer lists the
// bundle names, one a line; from then on a listed bundle is served from the Resources folder of
// that name, and any other is an error.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace AssetBundles
{
	public class LoadedAssetBundle
	{
		public AssetBundle m_AssetBundle;

		public LoadedAssetBundle(AssetBundle assetBundle)
		{
			m_AssetBundle = assetBundle;
		}
	}

	public static class Utility
	{
		/// <summary>The folder name of the platform the bundles are built for.</summary>
		public static string GetPlatformName()
		{
			return Application.platform == RuntimePlatform.IPhonePlayer ? "iOS" : "Android";
		}
	}

	public class AssetBundleManager : MonoBehaviour
	{
		static AssetBundleManager instance;

		string sourceDirectory;
		string sourceUrl;
		bool downloaded;
		readonly HashSet<string> listed = new HashSet<string>();
		readonly Dictionary<string, LoadedAssetBundle> loaded = new Dictionary<string, LoadedAssetBundle>();

		/// <summary>The manager in the scene, or null when no scene holds one.</summary>
		public static AssetBundleManager Instance
		{
			get
			{
				if (instance == null) instance = FindObjectOfType<AssetBundleManager>();
				return instance;
			}
		}

		/// <summary>Where the bundles come from: the URL if one was set, else the local directory.</summary>
		string Source
		{
			get
			{
				if (!string.IsNullOrEmpty(sourceUrl)) return sourceUrl;
				if (!string.IsNullOrEmpty(sourceDirectory)) return "file://" + sourceDirectory;
				return null;
			}
		}

		void Awake()
		{
			if (instance == null) instance = this;
		}

		public static void SetSourceAssetBundleDirectory(string relativePath)
		{
			var manager = Instance;
			if (manager != null) manager.sourceDirectory = relativePath;
		}

		public static void SetSourceAssetBundleURL(string absolutePath)
		{
			var manager = Instance;
			if (manager != null) manager.sourceUrl = absolutePath + Utility.GetPlatformName() + "/";
		}

		/// <summary>
		/// Nothing to prepare before the download (the bundle list comes with it), so there is no
		/// operation to wait for.
		/// </summary>
		public static IEnumerator Initialize()
		{
			return null;
		}

		public static void LoadingManifestAssetBundles(Action<float> progress, Action done, Action error)
		{
			var manager = Instance;
			if (manager == null || manager.Source == null)
			{
				Debug.Log("AssetBundleManager: no source to download from");
				if (error != null) error();
				return;
			}
			manager.StartCoroutine(manager.Download(manager.Source, progress, done, error));
		}

		IEnumerator Download(string source, Action<float> progress, Action done, Action error)
		{
			Debug.Log("AssetBundleManager: downloading " + source);
			var www = new WWW(source);
			if (progress != null) progress(0f);
			while (!www.isDone)
				yield return null;

			if (!string.IsNullOrEmpty(www.error))
			{
				Debug.Log("AssetBundleManager: download failed: " + www.error);
				if (error != null) error();
				yield break;
			}
			downloaded = true;
			listed.UnionWith(www.text.Split('\n'));
			if (progress != null) progress(1f);
			if (done != null) done();
		}

		/// <summary>The bundle of that name once the download finished; null before (or without a
		/// manager), and null with an error when the download did not list it.</summary>
		public static LoadedAssetBundle GetLoadedAssetBundle(string assetBundleName, out string error)
		{
			error = null;
			var manager = Instance;
			if (manager == null)
			{
				error = "No AssetBundleManager in the scene.";
				return null;
			}
			if (!manager.downloaded) return null;
			if (!manager.listed.Contains(assetBundleName))
			{
				error = "AssetBundle " + assetBundleName + " was not downloaded.";
				return null;
			}

			LoadedAssetBundle bundle;
			if (!manager.loaded.TryGetValue(assetBundleName, out bundle))
			{
				bundle = new LoadedAssetBundle(AssetBundle.FromResourceFolder(assetBundleName));
				manager.loaded[assetBundleName] = bundle;
			}
			return bundle;
		}
	}
}
