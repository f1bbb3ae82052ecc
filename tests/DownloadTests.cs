using AssetBundles;
using UnityEngine;
using Xunit;
using JALRERA.Manager;
using JALRERA.UI;
using JALRERA.Utility;

namespace Game.Tests
{
	public class DownloadTests
	{
		static void BootWithAssetBundles(string serverUrl)
		{
			Example.Scenes.Builders[SceneName.DontDestroyOnLoad] = () =>
			{
				Example.Scenes.Boot();
				new GameObject("AssetBundleManager").AddComponent<AssetBundleManager>();
			};
			try { World.Boot(); AppData.ServerURL = serverUrl; Player.Step(); }
			finally { Example.Scenes.Builders[SceneName.DontDestroyOnLoad] = Example.Scenes.Boot; }
		}

		[Fact]
		public void TheDownloadShowsProgressThenTheGameGoesOn()
		{
			using (var server = new LocalServer().Add("/AssetBundles/", "bundles"))
			{
				BootWithAssetBundles(server.Url);
				Assert.True(Player.RunUntil(() => World.DialogShown(), 5f));
				var bar = World.Get<ProgressBar>(UIManager.LastDialog(), "progressBar");
				Assert.True(bar.gameObject.activeInHierarchy);
				Assert.True(Player.RunUntil(() => World.DialogText() == "ファイル更新中", 5f));
				Assert.True(Player.RunUntil(() => SceneName.ActiveNow == SceneName.TorveLixTalk, 10f));
				Assert.Contains("/AssetBundles/", server.Requests);
				World.NoExceptions();
			}
		}

		[Fact]
		public void AnUnreachableSourceShowsTheRetryDialogAndRetryTriesAgain()
		{
			BootWithAssetBundles("http://unreachable.invalid");
			Assert.True(Player.RunUntil(() => World.DialogShown() && World.DialogText().StartsWith("初期データのダウンロードに失敗しました"), 10f));
			World.DialogYes();
			Assert.True(Player.RunUntil(() => World.DialogShown() && World.DialogText().StartsWith("初期データのダウンロードに失敗しました"), 10f));
			Assert.Equal(2, Player.Logs.FindAll(line => line.StartsWith("AssetBundleManager: downloading")).Count);
			Assert.Equal(SceneName.DontDestroyOnLoad, SceneName.ActiveNow);
		}
	}
}
