/*
 * Loads Unity assets either from an asset bundle tracked by AssetBundles.AssetBundleManager or,
 * when that manager has no instance, from Resources, using the bundle name as a folder prefix. The
 * choice between the two sources is made on every call, so callers pass the same bundle name and
 * path in both modes. The synchronous static methods return a result at once and do not wait for a
 * bundle to finish loading. The callback overloads start a coroutine on the singleton, check once
 * per frame until the bundle is available or an error is reported, load asynchronously, then pass
 * the result to the completion action.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Google2u;

namespace JALRERA.Manager
{
    public class AssetsManager : SingletonMonoBehaviour<AssetsManager>
    {
        /// <summary>
        /// Loads one asset synchronously. In bundle mode it succeeds only if the bundle is already
        /// loaded with no error; otherwise control falls through to return null instead of waiting.
        /// Example: bundle "ui" and path "icon" load "icon" from the bundle, or "ui/icon" from
        /// Resources.
        /// </summary>
        public static T LoadingAsset<T>(string assetBundleName, string filePath) where T : UnityEngine.Object
        {
            if (AssetBundles.AssetBundleManager.Instance != null)
            {
                string error = string.Empty;
                var asset = AssetBundles.AssetBundleManager.GetLoadedAssetBundle(assetBundleName, out error);
                if (asset != null && string.IsNullOrEmpty(error))
                {
                    return asset.m_AssetBundle.LoadAsset<T>(filePath);
                }
            }
            else
            {
                return Resources.Load<T>(assetBundleName + "/" + filePath);
            }

            return null;
        }

        /// <summary>
        /// Works like LoadingAsset but loads every asset of type T. A bundle that is not ready
        /// gives null, while the Resources branch gives a list that may be empty, so callers must
        /// handle both.
        /// </summary>
        public static List<T> LoadingAllAssets<T>(string assetBundleName) where T : UnityEngine.Object
        {
            if (AssetBundles.AssetBundleManager.Instance != null)
            {
                string error = string.Empty;
                var asset = AssetBundles.AssetBundleManager.GetLoadedAssetBundle(assetBundleName, out error);
                if (asset != null && string.IsNullOrEmpty(error))
                {
                    return asset.m_AssetBundle.LoadAllAssets<T>().ToList();
                }
            }
            else
            {
                return Resources.LoadAll<T>(assetBundleName).ToList();
            }

            return null;
        }

        /// <summary>
        /// The completion action always runs on a later frame, never before this method returns,
        /// because the coroutine yields before it loads anything.
        /// </summary>
        public static void LoadingAsset<T>(string assetBundleName, string filePath, Action<T> loadingCompletion) where T : UnityEngine.Object
        {
            Instance.StartCoroutine(Instance._LoadingAsset(assetBundleName, filePath, loadingCompletion));
        }

        IEnumerator _LoadingAsset<T>(string assetBundleName, string filePath, Action<T> loadingCompletion) where T : UnityEngine.Object
        {
            if (AssetBundles.AssetBundleManager.Instance != null)
            {
                string error = string.Empty;
                AssetBundles.LoadedAssetBundle asset = null;
                // Checks once per frame and keeps going while the bundle is null and no error has
                // been set, so the coroutine waits for as long as the bundle stays unloaded.
                while (asset == null && string.IsNullOrEmpty(error))
                {
                    asset = AssetBundles.AssetBundleManager.GetLoadedAssetBundle(assetBundleName, out error);
                    yield return null;
                }
                if (asset != null && string.IsNullOrEmpty(error))
                {
                    var productRequest = asset.m_AssetBundle.LoadAssetAsync<T>(filePath);
                    while (productRequest.isDone == false)
                    {
                        yield return null;
                    }
                    // The "as T" cast gives null when the asset is missing or has another type, so
                    // the callback must accept null.
                    loadingCompletion(productRequest.asset as T);
                }
                else
                {
                    loadingCompletion(null);
                }
            }
            else
            {
                var request = Resources.LoadAsync<T>(assetBundleName + "/" + filePath);
                while (request.isDone == false)
                {
                    yield return null;
                }

                loadingCompletion(request.asset as T);
            }

            yield return null;
        }

        public static void LoadingAllAssets<T>(string assetBundleName, Action<List<T>> loadingCompletion) where T : UnityEngine.Object
        {
            Instance.StartCoroutine(Instance._LoadingAllAssets(assetBundleName, loadingCompletion));
        }

        /// <summary>
        /// Unlike the single-asset coroutine, failure here passes an empty list instead of null,
        /// and the Resources branch loads synchronously on the first frame.
        /// </summary>
        IEnumerator _LoadingAllAssets<T>(string assetBundleName, Action<List<T>> loadingCompletion) where T : UnityEngine.Object
        {
            if (AssetBundles.AssetBundleManager.Instance != null)
            {
                string error = string.Empty;
                AssetBundles.LoadedAssetBundle asset = null;
                while (asset == null && string.IsNullOrEmpty(error))
                {
                    asset = AssetBundles.AssetBundleManager.GetLoadedAssetBundle(assetBundleName, out error);
                    yield return null;
                }
                if (asset != null && string.IsNullOrEmpty(error))
                {
                    var productRequest = asset.m_AssetBundle.LoadAllAssetsAsync<T>();
                    while (productRequest.isDone == false)
                    {
                        yield return null;
                    }

                    // OfType drops any loaded object that is not a T before the list is handed to
                    // the callback.
                    loadingCompletion(productRequest.allAssets.OfType<T>().ToList());
                }
                else
                {
                    loadingCompletion(new List<T>());
                }
            }
            else
            {
                loadingCompletion(Resources.LoadAll<T>(assetBundleName).ToList());
            }
        }
    }
}
