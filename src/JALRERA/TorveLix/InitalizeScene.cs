/*
 * Starts the app: it loads save data, then waits for SystemManager to fire InitHandler. When that
 * fires, Initialize hides the ads and runs the _Initialize coroutine. If an AssetBundleManager
 * instance exists, the coroutine sets the bundle source, downloads the manifest bundles under a
 * progress dialog, polls until the "prefabs" bundle is loaded, and then calls
 * InitializeCompletion. With no manager instance, it skips straight to InitializeCompletion.
 * InitializeCompletion loads the sounds and moves to either the home scene or the tutorial
 * scenario.
 */
using System;
using System.Collections;

using UnityEngine;

using JALRERA.Utility;
using JALRERA.Manager;
using JALRERA.UI;
using AssetBundles;

namespace JALRERA.TorveLix
{
	/// <summary>
	/// 初期化シーン
	/// </summary>
	public class InitalizeScene : BaseScene
	{
		/// <summary>
		/// Progress dialog shared by the download and load steps; each download attempt, retries
		/// included, replaces it with a new one.
		/// </summary>
		private DefaultDialog _dialog;

		public InitalizeScene ()
		{
		}

		///
		/// BaseScene functions.
		/// 
		protected override void Awake()
		{
			base.Awake ();
			//! セーブデータの読み込み
			GameManager.SaveDataLoading ();
			//! 挙動対策とスタンドアローンの引き継ぎ
			UnityEngine.Object.DontDestroyOnLoad(UnityEngine.Object.FindObjectOfType<GameManager>());
			// Initialize runs only when SystemManager raises InitHandler, so nothing starts here.
			SystemManager.InitHandler += Initialize;
		}

		/// <summary>
		/// 初期化完了時のタスクを処理します。
		/// </summary>
		private void InitializeCompletion()
		{
			SoundManager.Loading (delegate ()
				{
					SoundManager.PlayBGM("home");
					// Goes to home only when save data is registered and the tutorial is not still
					// in its initial state; every other case is treated as a first launch.
					if ( GameManager.IsSaveDataRegister && !TutorialManager.IsInitialize )
					{
						//! チュートリアル終了済みはHomeシーンに遷移
						GameManager.LoadHomeScene (null);
					}
					else
					{
						//! 初回起動 データをクリア
						TutorialManager.CurrentScene = TutorialScene.Initialize;
						// Wipes every stored PlayerPrefs key before the tutorial starts.
						PlayerPrefs.DeleteAll ();
						//! igawork
						IGAWorksManager.FirstTimeExp("initialize");
						//! チュートリアル開始に遷移
						GameManager.LoadScenarioScene(null,true);
					}
				});
		}
		
		/// <summary>
		/// 初期化を実行します。
		/// </summary>
		private void Initialize()
		{
			//! igawork
			IGAWorksManager.Retention ("initialize");
			//! 2度目以降は行わないようにします。
			SystemManager.InitHandler -= Initialize;

			//! 広告を非表示
			SystemManager.ShowHeaderAD (false);
			SystemManager.ShowFooterAD (false);

			//! アセットバンドルの読み込み
			StartCoroutine (_Initialize());
		}
		
		protected IEnumerator _Initialize()
		{
			// Waits a frame at a time until Unity's cache is ready, so the bundle setup below
			// starts only after that.
			while(!Caching.ready)
			{
				yield return null;
			}

			if ( AssetBundleManager.Instance != null )
			{
				AssetBundleManager.SetSourceAssetBundleDirectory ("/AssetBundles/" + AssetBundles.Utility.GetPlatformName () + "/");
				var request = AssetBundleManager.Initialize ();
				// Initialize may return no request; only a non-null request is awaited before the
				// download starts.
				if( request != null )
					yield return StartCoroutine (request);

				DownloadingAseetBundles ();
			}
			else
			{
				//! 初期化完了の処理
				InitializeCompletion ();
			}
		}

		/// <summary>
		/// アセットバンドルのダウンロードを開始します。
		/// </summary>
		private void DownloadingAseetBundles()
		{
			//! ダイアログ
			_dialog = DefaultDialog.Create (DialogStyle.Progress, "ダウンロード中");
			_dialog.Show ();

			//! アセットバンドルのダウンロード開始
			AssetBundleManager.SetSourceAssetBundleURL (AppData.URL_ASSETBUNDLE);
			// Three callbacks: progress updates the dialog, success starts bundle loading, failure
			// offers a retry that restarts this method.
			AssetBundleManager.LoadingManifestAssetBundles((value) =>
			{
				_dialog.SetProgress(value);
			},()=>
			{
				//! igawork
				IGAWorksManager.FirstTimeExp ("assets-download-complete");

				_dialog.SetProgress(1f);
				//! 配信サーバーの更新を確認してデータが有れば更新を行います。
				StartCoroutine(LoadingAssetBundles());
			},()=>
			{
				_dialog.SetProgress(0f);
				_dialog.Dismiss();
				//! igawork
				IGAWorksManager.Retention ("assets-download-error");
				//! ネットワークエラー
				SystemManager.ShowNetWorkRetryDialog("初期データのダウンロードに失敗しました。\nネットワーク環境を確認して\n【リトライ】を押してください。",()=>{DownloadingAseetBundles();});
			});
		}
		
		/// <summary>
		/// アセットバンドルからデータを読み込みます。
		/// </summary>
		private IEnumerator LoadingAssetBundles()
		{
			yield return new WaitForSeconds(1f);
			_dialog.SetTitle("ファイル更新中");
			_dialog.SetProgress(0f);

			// Starts empty so the loop below runs; the loop ends once either a bundle or an error
			// message comes back.
			string error = string.Empty;
			LoadedAssetBundle asset = null;
			
			// This polls every frame until the "prefabs" bundle is loaded. If it fails to load,
			// the network error dialog offers to download again.
			while (asset == null && string.IsNullOrEmpty(error))
			{
				asset = AssetBundleManager.GetLoadedAssetBundle("prefabs", out error);
				yield return null;
			}
			if (!string.IsNullOrEmpty(error))
			{
				_dialog.Dismiss();
				SystemManager.ShowNetWorkRetryDialog("初期データのダウンロードに失敗しました。\nネットワーク環境を確認して\n【リトライ】を押してください。",()=>{DownloadingAseetBundles();});
				yield break;
			}
			
			_dialog.SetProgress(1f);
			yield return new WaitForSeconds(1f);
			_dialog.Dismiss();

			//! 初期化完了の処理
			InitializeCompletion ();
		}
	}
}
