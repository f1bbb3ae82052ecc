/*
 * Boots Home in the states that set off each startup step and drives the steps with taps and the
 * back key. NextDay boots a finished player, backdates LastLogin by a day and reboots from the
 * same folder, so the daily chain runs fresh; Server adds an info.json turning on splash, close
 * and review. Each Tap runs two seconds of play so panels finish animating before the next
 * look-up. Login bonus rows are read through their txtGet stamps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ChartboostSDK;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GameServer;
using Xunit;
using JALRERA.Manager;
using JALRERA.TorveLix;
using JALRERA.UI;
using JALRERA.Utility;
using static Example.Build;

namespace Game.Tests
{
	/// <summary>Home's startup chain (information, tip or text ad, login bonus, interstitial), what
	/// follows an episode, Home's share and movie rewards, and the back key.</summary>
	public class StartupTests
	{
		static LocalServer Server()
		{
			// The info url is what the web view loads, with a ts query added; review set to "1"
			// shows up as PrefKey.CanReview being 1.
			return World.QuietServer().Add("/json/info.json", "{\"show_splash\":\"1\",\"close\":\"1\",\"review\":\"1\",\"url\":\"https://game.example/info\"}");
		}

		/// <summary>The finished player comes back the next day: nothing of today had yet.</summary>
		static void NextDay(string url, Action beforeStart = null)
		{
			var folder = World.BootAfterTutorial(url);
			// A login dated yesterday makes the reboot a new day, so the login bonus is due again.
			GameManager.SaveData.LastLogin = DateTime.Now.AddDays(-1);
			SystemManager.SetInformation(false);
			Tip.CanShow = TextAD.CanShow = false;
			Player.Quit();
			World.Boot(folder, url);
			// Runs after the new boot but before Home exists, so a test can cut the network before
			// the startup requests.
			beforeStart?.Invoke();
			Assert.True(Player.RunUntil(() => HomeScene.Instance != null, 10f));
		}

		static void Until(string scene) { Assert.True(Player.RunUntil(() => SceneName.ActiveNow == scene, 10f)); }
		static void Tap(Component c) { World.Tap(c); Player.Run(2f); }
		static void Close<T>() where T : Component { Tap(World.Find<T>().transform.Find("btnClose")); }
		static void CloseBonus() { Tap(Get<Button>(World.Find<LoginBonusPanel>(), "btnClose")); }
		static void CloseWeb() { Tap(Get<Button>(UIManager.LastWebView(), "_btnClose")); }
		static void Escape() { Player.PressKey(KeyCode.Escape); Player.Step(); Player.Run(1f); }
		static void Answer(string button) { Tap(Get<Button>(UIManager.LastDialog(), button)); }
		static LoginBonusRow[] Rows() { return Get<List<LoginBonusRow>>(World.Find<LoginBonusPanel>(), "listBonusRows").ToArray(); }
		static GameObject Stamp(LoginBonusRow row) { return Get<Text>(row, "txtGet").gameObject; }
		/// <summary>
		/// A stamp counts only when active and at exactly full scale, so one still scaling in is
		/// not yet stamped.
		/// </summary>
		static bool[] Stamped() { return Rows().Select(r => Stamp(r).activeSelf && Stamp(r).transform.localScale == Vector3.one).ToArray(); }

		[Fact]
		public void StartupShowsTheInformationThenATipOrAdThenTheLoginBonusThenCachesTheInterstitial()
		{
			using (var server = Server())
			{
				NextDay(server.Url);
				// The wait dialog comes first and is gone two seconds later, with the information
				// web view loaded.
				Assert.Equal("しばらくお待ちください...", World.DialogText());
				Player.Run(2f);
				Assert.False(World.DialogShown());
				var web = UIManager.LastWebView().WebView;
				Assert.StartsWith("https://game.example/info?ts=", web.LoadedUrl);
				Assert.Equal(1, PlayerPrefs.GetInt("PrefKey.CanReview"));
				// A link to the ad host leaves the app; another stays in the web view.
				web.Load("https://d.amoad.com/ad");
				web.Load("https://game.example/news");
				Assert.Equal(new[] { "https://d.amoad.com/ad" }, Application.OpenedURLs);
				Assert.Equal("https://game.example/news", web.LoadedUrl);

				CloseWeb();
				Assert.False(UIManager.IsWebViewShown);
				Assert.Null(World.Find<LoginBonusPanel>());
				// The panel closed here is the tip or text ad; only after it does the bonus panel
				// stamp day one and give one ID_100005.
				Close<TweenAnimeObject>();
				Assert.True(Stamp(Rows()[0]).activeSelf);
				Assert.Equal(1, GameManager.SaveData.CountItem("ID_100005"));
				Assert.False(Chartboost.hasInterstitial(CBLocation.HomeScreen));
				CloseBonus();
				Assert.Null(World.Find<LoginBonusPanel>());
				// The interstitial is cached only once the bonus panel is closed.
				Assert.True(Chartboost.hasInterstitial(CBLocation.HomeScreen));
				World.NoExceptions();
			}
		}

		[Fact]
		public void InformationAndTheLoginBonusComeOncePerDay()
		{
			using (var server = Server())
			{
				NextDay(server.Url);
				Player.Run(2f);
				CloseWeb();
				Close<TweenAnimeObject>();
				CloseBonus();
				GameManager.LoadHomeScene();
				Player.Run(4f);
				Assert.Equal(SceneName.Home, SceneName.ActiveNow);
				// A second Home load on the same day requests info.json no more, shows no web view
				// or dialog, and gives no bonus.
				Assert.Single(server.Requests, "/json/info.json");
				Assert.False(UIManager.IsWebViewShown || World.DialogShown());
				Assert.Null(World.Find<LoginBonusPanel>());
				World.NoExceptions();
			}
		}

		[Fact]
		public void WithoutNetworkOrOnAFailedRequestTheErrorDialogShowsAndTheChainGoesOn()
		{
			using (var server = Server())
			{
				foreach (var offline in new[] { true, false })
				{
					// A null file makes the info request fail on the second pass.
					if (!offline) server.Files["/json/info.json"] = null;
					NextDay(server.Url, () => { if (offline) Application.internetReachability = NetworkReachability.NotReachable; });
					Player.Run(2f);
					Assert.StartsWith("ネットワーク接続エラー", World.DialogText());
					// The next panel waits until the network error is confirmed.
					Assert.Null(World.Find<TweenAnimeObject>());
					World.DialogYes();
					Player.Run(1f);
					Assert.NotNull(World.Find<TweenAnimeObject>());
				}
				// The offline pass sends no request, so only the failing pass reaches the server:
				// one request in all.
				Assert.Single(server.Requests, "/json/info.json");
			}
		}

		[Fact]
		public void TipsAndTextAdsForThisOSComeInTurnUntilTickedForToday()
		{
			using (var server = World.QuietServer())
			{
				World.BootAfterTutorial(server.Url);
				Tip.CanShow = TextAD.CanShow = false;
				var ads = Google2u.TextADs.Instance.Rows.FindAll(r => r._OS == "Android");
				// An index past the end still shows ads[0] first, because the expected ad wraps by
				// shownAds modulo the count.
				TextAD.Index = ads.Count + 1;
				int tips = 0, shownAds = 0;
				bool closed;
				// Runs until neither tips nor ads may show, with 60 turns as a cap; a turn showing
				// nothing must have called the callback at once.
				for (int i = 0; i < 60 && (Tip.CanShow || TextAD.CanShow); i++)
				{
					closed = false;
					UIManager.ShowTipsOrTextAD(() => closed = true);
					Player.Run(1f);
					TweenAnimeObject panel = World.Find<TipsPanel>();
					if (panel != null)
						Assert.Equal(Google2u.Tips.Instance.Rows[tips++]._Value, Get<Text>(panel, "_txtValue").text);
					else if ((panel = World.Find<TextADPanel>()) != null)
						Assert.Equal(ads[shownAds++ % ads.Count]._Value, Get<Text>(panel, "_txtValue").text);
					else { Assert.True(closed); continue; }
					// && binds before ||: the tip box is ticked from the second tip on, the ad box
					// only once more ads than exist have been shown; ticking stops each one for
					// today.
					if (tips > 1 && panel is TipsPanel || shownAds > ads.Count) Tap(Get<Image>(panel, "_imgCheckbox"));
					Close<TweenAnimeObject>();
					Assert.True(closed);
				}
				Assert.False(Tip.CanShow || TextAD.CanShow);
				closed = false;
				UIManager.ShowTipsOrTextAD(() => closed = true);
				Assert.True(closed);
				Assert.Null(World.Find<TweenAnimeObject>());
				World.NoExceptions();
			}
		}

		[Fact]
		public void TheLoginBonusMarksTheDaysBeforeStampsTodayAndGivesADiaOnDaySeven()
		{
			using (var server = World.QuietServer())
			{
				World.BootAfterTutorial(server.Url, s => { s.LastLogin = DateTime.Now.AddDays(-1); s.CurrentLoginDay = 6; });
				// With day 6 done yesterday, days 1–6 are stamped at once and day 7 only after two
				// seconds, which has already given one dia.
				Assert.Equal(new[] { true, true, true, true, true, true, false }, Stamped());
				Assert.Equal("7 日目", Get<Text>(Rows()[6], "txtDay").text);
				Assert.Equal(1, GameManager.SaveData.Dia);
				Player.Run(2f);
				Assert.DoesNotContain(false, Stamped());
				CloseBonus();
				Assert.Null(World.Find<LoginBonusPanel>());
				World.NoExceptions();
			}
		}

		[Fact]
		public void TheSevenDayCycleStartsAgainAfterDaySevenAMissedDayOrLoginReset()
		{
			var save = new BCSaveData();
			var days = new List<int>();
			save.CurrentLoginDay = 7;
			// Traced: from day 7, a login just before today restarts at 1; a second one today
			// gives -1; yesterday gives 2; two days ago, a missed day, gives 1; today again after
			// LoginReset gives 1.
			foreach (var last in new[] { DateTime.Today.AddMinutes(-1), DateTime.Today, DateTime.Today.AddDays(-1), DateTime.Today.AddDays(-2), DateTime.Today })
			{
				save.LastLogin = last;
				if (last == DateTime.Today && days.Count > 1) save.LoginReset();
				save.ProvideLoginBonus(days.Add);
			}
			Assert.Equal(new[] { 1, -1, 2, 1, 1 }, days);
		}

		[Fact]
		public void OnResumeOnANewDayTheLoginBonusAndShareRewardReturnThenTheInterstitialPlaysOneTimeInEight()
		{
			using (var server = World.QuietServer())
			{
				World.BootAfterTutorial(server.Url, s => s.CurrentLoginDay = 1);
				var movie = World.Find<AdfurikunMovieInterstitialUtility>();
				Player.Pause(true);
				// Midnight passes while the app is away.
				GameManager.SaveData.LastLogin = GameManager.SaveData.LastShareReward = DateTime.Today.AddMinutes(-1);
				Player.Pause(false);
				Player.Run(1f);
				// Day 2 becomes current, the walking ticket count is one and the share menu shows
				// again.
				Assert.True(Rows()[1].Data.IsCurrent);
				Assert.Equal(1, GameManager.SaveData.FriendTickets);
				Assert.True(HomeMenu.FindHomeMemu(HomeMenu.Type.ShareSNS).gameObject.activeSelf);
				CloseBonus();

				for (int i = 0; i < 80; i++)
				{
					Player.Pause(true);
					Player.Pause(false);
					Player.Step();
				}
				// Eighty resumes on the same day bring no bonus panel; at one in eight about ten
				// plays are likely, and 3 to 20 leaves room for chance.
				Assert.InRange(movie.PlayedCount, 3, 20);
				Assert.Null(World.Find<LoginBonusPanel>());
				Assert.Null(SystemManager.ADFMovieInterstitalCompletion);
				World.NoExceptions();
			}
		}

		[Fact]
		public void SharingGivesAWalkingTicketAndAMovieWatchedToTheEndGivesAMarisHelp()
		{
			using (var server = World.QuietServer())
			{
				World.BootAfterTutorial(server.Url);
				var share = HomeMenu.FindHomeMemu(HomeMenu.Type.ShareSNS);
				Tap(share);
				// Sharing gives a walking ticket and hides the share menu.
				Tap(Get<Button>(Get<ShareItems>(UIManager.LastDialog(), "shareItems"), "btnTwitter"));
				Assert.Equal("「お散歩チケット」を\nプレゼントしました！", World.DialogText());
				Assert.Equal(1, GameManager.SaveData.FriendTickets);
				Assert.False(share.gameObject.activeSelf);
				World.DialogYes();

				var movie = HomeMenu.FindHomeMemu(HomeMenu.Type.MovieAD);
				foreach (var prepared in new[] { false, true })
				{
					// Offline, the movie gives no dialog and no item and its button stays; online,
					// it gives one ID_100005 and hides the button.
					Application.internetReachability = prepared ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
					Tap(movie);
					World.DialogYes();
					Player.Run(1f);
					Assert.Equal(prepared, World.DialogShown());
					Assert.Equal(prepared ? 1 : 0, GameManager.SaveData.CountItem("ID_100005"));
					Assert.Equal(!prepared, movie.gameObject.activeSelf);
				}
				Assert.Equal("「マリスのお手伝い」を\nプレゼントしました！", World.DialogText());
				World.NoExceptions();
			}
		}

		[Fact]
		public void TheBackKeyClosesTheDialogThenTheWebViewThenLeavesTheSubSceneAndAsksToQuit()
		{
			using (var server = Server())
			{
				World.BootAfterTutorial(server.Url);
				Tap(HomeMenu.FindHomeMemu(HomeMenu.Type.Option));
				// The notice from Options shows although today's information was had.
				World.Tap(World.Find<OptionScene>().transform.Find("OnClickNotice"));
				Assert.True(World.DialogShown());
				// The back key closes the dialog first, then the web view, then leaves Options for
				// Home.
				Escape();
				Assert.False(World.DialogShown());
				Assert.True(UIManager.IsWebViewShown);
				Escape();
				Assert.False(UIManager.IsWebViewShown);
				Assert.Equal("Option", SceneName.ActiveNow);
				Escape();
				Assert.Equal(SceneName.Home, SceneName.ActiveNow);

				// At Home it asks to quit, a second press closes that dialog, and the talk scene
				// asks too; Yes there quits.
				Escape();
				Assert.Contains("終了しますか？", World.DialogText());
				Escape();
				Assert.False(World.DialogShown());
				GameManager.LoadScenarioScene(Google2u.ScenarioLevels.Instance.Rows[0]);
				Until(SceneName.TorveLixTalk);
				Player.Run(2f);
				Escape();
				Assert.Contains("終了しますか？", World.DialogText());
				Player.Tap(Get<Button>(UIManager.LastDialog(), "btnYes"));
				Player.Step();
				Assert.True(Player.IsQuit);
				World.NoExceptions();
			}
		}

		/// <summary>Plays an episode and comes back to Home from its menu, as a level-up does.</summary>
		static void Episode(int level)
		{
			// ScenarioLevel is set before loading because rows are zero-based: level n plays row n
			// − 1.
			GameManager.SaveData.ScenarioLevel = level;
			GameManager.LoadScenarioScene(Google2u.ScenarioLevels.Instance.Rows[level - 1]);
			// The close button is taken from the talk scene's active root object named Menu.
			Func<Transform> close = () => SceneManager.GetSceneByName(SceneName.TorveLixTalk).GetRootGameObjects().FirstOrDefault(g => g.name == "Menu" && g.activeSelf)?.transform.Find("btnClose");
			Assert.True(Player.RunUntil(() => close() != null, 10f));
			World.Tap(close());
			Until(SceneName.Home);
			Player.Run(2f);
		}

		[Fact]
		public void AfterAnEpisodeTheReviewPromptKeepsToItsLevelWindowAndTheEpilogueComesOnce()
		{
			using (var server = World.QuietServer())
			{
				World.BootAfterTutorial(server.Url);
				PlayerPrefs.SetInt("PrefKey.CanReview", 1);
				// Episode 3 shows no review prompt, episode 4 does: No, then Yes opens a mailto
				// link, and episode 4 again does not ask.
				Episode(3);
				Assert.False(World.DialogShown());

				Episode(4);
				Assert.Contains("楽しくプレイされていますか？", World.DialogText());
				Answer("btnNo");
				Answer("btnYes");
				Assert.StartsWith("mailto:support@game.example?subject=", Application.OpenedURLs.Last());
				Assert.False(World.DialogShown());
				Episode(4);
				Assert.False(World.DialogShown());

				// At episode 5, Yes twice opens the store page, gives one dia and thanks; episode
				// 6 asks no more.
				Episode(5);
				Answer("btnYes");
				Answer("btnYes");
				Assert.Equal(AppData.URL_APP_STORE, Application.OpenedURLs.Last());
				Assert.Equal(1, GameManager.SaveData.Dia);
				Assert.StartsWith("レビューしていただき", World.DialogText());
				World.DialogYes();
				Episode(6);
				Assert.False(World.DialogShown());

				// With the reward flag removed and the review level at 11, episode 21 unlocks the
				// epilogue once; replaying it shows nothing.
				PlayerPrefs.DeleteKey("PrefKey.ReviewRewarded");
				PlayerPrefs.SetInt("PrefKey.ReviewLevel", 11);
				Episode(21);
				Assert.StartsWith("「エピローグ」が解放されました。", World.DialogText());
				World.DialogYes();
				Episode(21);
				Assert.False(World.DialogShown());
				World.NoExceptions();
			}
		}
	}
}
