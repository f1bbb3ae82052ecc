/*
 * Covers the Option scene reached from Home: the SE and BGM switches and how they persist across a
 * restart, the outside links and the notice page, the support mail and the share buttons. Buttons
 * are found by child name under OptionScene, and labels by private field. Outside effects are read
 * back from recorders: Application.OpenedURLs, AndroidSocialGate.Requests,
 * IgaworksUnityPluginAOS.Logged and the web view's loaded URL.
 */
using System;
using System.Linq;
using IgaworksUnityAOS;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using JALRERA.Manager;
using JALRERA.TorveLix;
using JALRERA.UI;
using JALRERA.Utility;

namespace Game.Tests
{
	public class OptionTests
	{
		/// <summary>Opens the options from Home's menu.</summary>
		static OptionScene OpenOption()
		{
			World.Tap(HomeMenu.FindHomeMemu(HomeMenu.Type.Option));
			// The scene is matched by the string Option. The extra second lets the scene finish
			// starting before its fields are read.
			Assert.True(Player.RunUntil(() => SceneName.ActiveNow == "Option" && World.Find<OptionScene>() != null, 10f));
			Player.Run(1f);
			return World.Find<OptionScene>();
		}

		static void Tap(string name) { World.Tap(World.Find<OptionScene>().transform.Find(name).gameObject); }
		static string Label(string field) { return World.Get<Text>(World.Find<OptionScene>(), field).text; }
		/// <summary>
		/// The first AudioSource on SoundManager plays the music; the second collects one-shot
		/// effects, which are checked after the restart.
		/// </summary>
		static AudioSource Bgm() { return World.Find<SoundManager>().GetComponents<AudioSource>()[0]; }

		[Fact]
		public void TheSwitchesShowTheirActionAndBgmOffStopsTheMusicAndOnRestartsIt()
		{
			using (var server = World.QuietServer())
			{
				World.BootAfterTutorial(server.Url);
				OpenOption();
				// Each label names the action a tap would take, so OFF means that sound is on, and
				// every tap flips it.
				Assert.Equal("OFF", Label("_txtButtonSE"));
				Assert.Equal("OFF", Label("_txtButtonBGM"));
				Assert.True(Bgm().isPlaying);

				Tap("OnClickSEChange");
				Assert.False(SoundManager.IsSoundOn);
				Assert.Equal("ON", Label("_txtButtonSE"));
				Tap("OnClickBGMChange");
				Assert.False(Bgm().isPlaying);
				Assert.Equal("ON", Label("_txtButtonBGM"));

				Tap("OnClickBGMChange");
				Assert.True(Bgm().isPlaying);
				Assert.Equal("home", Bgm().clip.name);
				Assert.Equal("OFF", Label("_txtButtonBGM"));
				World.NoExceptions();
			}
		}

		[Fact]
		public void TheSwitchesAreKeptAcrossARestartAndBgmOnThenStartsTheMusicItHeldBack()
		{
			using (var server = World.QuietServer())
			{
				// BootAfterTutorial returns the save folder, so after Player.Quit the game boots
				// again from the same data. With BGM off the music stays stopped, and with SE off
				// no one-shot has played.
				var folder = World.BootAfterTutorial(server.Url);
				OpenOption();
				Tap("OnClickSEChange");
				Tap("OnClickBGMChange");
				Player.Quit();

				World.Boot(folder, server.Url);
				Assert.True(Player.RunUntil(() => HomeScene.Instance != null && SceneName.ActiveNow == SceneName.Home, 10f));
				Player.Run(1f);
				Assert.False(Bgm().isPlaying);
				OpenOption();
				Assert.Equal("ON", Label("_txtButtonSE"));
				Assert.Equal("ON", Label("_txtButtonBGM"));
				Assert.Empty(World.Find<SoundManager>().GetComponents<AudioSource>()[1].OneShots);

				// Turning BGM back on starts the home track that was held back at boot.
				Tap("OnClickBGMChange");
				Assert.True(Bgm().isPlaying);
				Assert.Equal("home", Bgm().clip.name);
				World.NoExceptions();
			}
		}

		[Fact]
		public void TwitterNoticeAndTheWebLinksOpenTheirPages()
		{
			using (var server = World.QuietServer())
			{
				World.BootAfterTutorial(server.Url);
				OpenOption();
				foreach (var name in new[] { "OnClickTwitter", "OnClickHowToUse", "OnClickSQWeb", "OnClickSinarioWriter", "OnClickNazoQ",
					"OnClickBannerLineStore", "OnClickBannerSQLineStore", "OnClickBannerSQAppStore" })
					Tap(name);
				// URLs are recorded in tap order, so this list mirrors the button names above; the
				// app store link is the Android entry.
				Assert.Equal(new[] { AppData.URL_TWITTER, AppData.URL_APP_PAGE, AppData.URL_SQ_INC, AppData.URL_SINARIO_WRITER,
					AppData.URL_NAZOQ_COM, AppData.URL_LINE_STAMP, AppData.URL_LINE_STAMP_SQ, AppData.URL_SQ_APP_STORES["Android"] }, Application.OpenedURLs);

				// Today's information was already shown at start; the notice button shows it again.
				Tap("OnClickNotice");
				// The notice opens a web view on the info page with a ts query, and the view stays
				// shown while the dialog clears within 2 seconds.
				Assert.True(Player.RunUntil(() => UIManager.IsWebViewShown, 5f));
				var web = UIManager.LastWebView();
				Assert.StartsWith("https://game.example/info?ts=", web.WebView.LoadedUrl);
				Assert.True(web.WebView.IsShown);
				Assert.True(Player.RunUntil(() => !World.DialogShown(), 2f));
				World.NoExceptions();
			}
		}

		[Fact]
		public void ContactOpensAnEscapedMailToSupportWithTheDeviceOsVersionAndLanguage()
		{
			using (var server = World.QuietServer())
			{
				World.BootAfterTutorial(server.Url);
				OpenOption();
				Tap("OnClickContuctUs");
				var url = Application.OpenedURLs.Single();
				Assert.StartsWith("mailto:" + AppData.MAIL_SUPPORT + "?subject=", url);
				// The text after ? splits on & into exactly subject and body. Neither may hold a
				// raw newline, space, ?, # or non-ASCII character, which shows both are
				// percent-escaped.
				var parts = url.Substring(url.IndexOf('?') + 1).Split('&');
				Assert.Equal(2, parts.Length);
				Assert.DoesNotContain(parts, p => p.IndexOfAny(new[] { '\n', ' ', '?', '#' }) >= 0 || p.Any(c => c > 127));
				// Once unescaped, the subject is the full app name plus " : ", and the body lists
				// device, OS, version and language, one per line.
				Assert.Equal("subject=" + AppData.APP_NAME_FULL + " : ", Uri.UnescapeDataString(parts[0]));
				var body = Uri.UnescapeDataString(parts[1]);
				Assert.Contains("Device   : " + SystemInfo.deviceModel + "\n", body);
				Assert.Contains("OS       : " + SystemInfo.operatingSystem + "\n", body);
				Assert.Contains("Ver      : " + AppData.BUNDLE_VERSION + "\n", body);
				Assert.Contains("Language : Japanese\n", body);
				World.NoExceptions();
			}
		}

		[Fact]
		public void SharingHandsTheTextAndDownloadedIconToTwitterAndFacebookOpensLineAndIsLogged()
		{
			using (var server = World.QuietServer())
			{
				World.BootAfterTutorial(server.Url);
				var scene = OpenOption();
				// Opening the options has already fetched the icon from the server; that icon is
				// the texture handed to the share requests.
				Assert.Contains("/images/icon.png", server.Requests);
				var share = World.Get<ShareItems>(scene, "_shareItems");
				World.Tap(World.Get<Button>(share, "btnTwitter"));
				World.Tap(World.Get<Button>(share, "btnFacebook"));
				World.Tap(World.Get<Button>(share, "btnLINE"));

				// Twitter and Facebook go through AndroidSocialGate with package filters twi and
				// facebook.katana. Each request carries the share message with the app page and
				// the 1×1 icon texture, while LINE opens a URL instead.
				Assert.Equal(new[] { "twi", "facebook.katana" }, AndroidSocialGate.Requests.Select(r => r.PackageFilter));
				foreach (var r in AndroidSocialGate.Requests)
				{
					Assert.StartsWith(AppData.SHARE_MESSAGE, r.Message);
					Assert.Contains(AppData.URL_APP_PAGE, r.Message);
					Assert.Equal(1, r.Texture.width);
					Assert.Equal(1, r.Texture.height);
				}
				var line = Application.OpenedURLs.Single();
				Assert.StartsWith("https://line.me/R/msg/text/?", line);
				// The LINE text is form-encoded, so + is turned back into a space before
				// unescaping, and no raw newline may remain in the URL.
				Assert.StartsWith(AppData.SHARE_MESSAGE, Uri.UnescapeDataString(line.Substring(line.IndexOf('?') + 1).Replace('+', ' ')));
				Assert.DoesNotContain('\n', line);
				// Each of the three share taps logs one retention share event.
				Assert.Equal(3, IgaworksUnityPluginAOS.Logged.Count(l => l == "retention share settings"));
				World.NoExceptions();
			}
		}
	}
}
