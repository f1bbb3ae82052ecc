/*
 * Boots a fresh install with a null save folder and follows the first asset download. The tests
 * cover the progress dialog, the retry dialog after a failed or unreachable download, and the move
 * to the TorveLixTalk scene once the download succeeds. The local server records request paths so
 * each test can check what was fetched.
 */
using GameServer;
using UnityEngine;
using Xunit;
using JALRERA.Manager;
using JALRERA.UI;
using JALRERA.Utility;

namespace Game.Tests
{
	public class DownloadTests
	{
		[Fact]
		public void TheDownloadShowsProgressThenTheGameGoesOn()
		{
			using (var server = new LocalServer())
			{
				World.Boot(null, server.Url);
				Assert.True(Player.RunUntil(() => World.DialogShown(), 5f));
				var bar = World.Get<ProgressBar>(UIManager.LastDialog(), "progressBar");
				Assert.True(bar.gameObject.activeInHierarchy);
				Assert.True(Player.RunUntil(() => World.DialogText() == "ファイル更新中", 5f));
				Assert.True(Player.RunUntil(() => SceneName.ActiveNow == SceneName.TorveLixTalk, 10f));
				Assert.Contains("/AssetBundles/Android/", server.Requests);
				World.NoExceptions();
			}
		}

		[Fact]
		public void WithoutThePrefabsBundleRetryDownloadsAgainAndWithoutTheSoundsTheGameGoesOn()
		{
			// The bundle path first serves an empty body, which brings up the retry dialog.
			// Serving prefabs before DialogYes lets the retry succeed, even though no sound bundle
			// is ever served.
			using (var server = new LocalServer().Add("/AssetBundles/Android/", ""))
			{
				World.Boot(null, server.Url);
				Assert.True(Player.RunUntil(() => World.DialogShown() && World.DialogText().StartsWith("初期データのダウンロードに失敗しました"), 10f));
				server.Add("/AssetBundles/Android/", "prefabs");
				World.DialogYes();
				Assert.True(Player.RunUntil(() => SceneName.ActiveNow == SceneName.TorveLixTalk, 15f));
				World.NoExceptions();
			}
		}

		[Fact]
		public void AnUnreachableSourceShowsTheRetryDialogAndRetryTriesAgain()
		{
			// A .invalid host never resolves, so every attempt fails. Two download log lines show
			// that Yes started a second attempt, and the active scene stays DontDestroyOnLoad.
			World.Boot(null, "http://unreachable.invalid");
			Assert.True(Player.RunUntil(() => World.DialogShown() && World.DialogText().StartsWith("初期データのダウンロードに失敗しました"), 10f));
			World.DialogYes();
			Assert.True(Player.RunUntil(() => World.DialogShown() && World.DialogText().StartsWith("初期データのダウンロードに失敗しました"), 10f));
			Assert.Equal(2, Player.Logs.FindAll(line => line.StartsWith("AssetBundleManager: downloading")).Count);
			Assert.Equal(SceneName.DontDestroyOnLoad, SceneName.ActiveNow);
		}
	}
}
