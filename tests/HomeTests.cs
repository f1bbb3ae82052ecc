/*
 * Exercises the Home scene's idle loop. Chore balloons spawn in numbered object areas over time,
 * and collecting them earns scenario points that play episodes and raise levels; dust areas may
 * give gacha tickets. The Maris and Miyashiro help items clear every area or speed up spawning.
 * Each test builds a save through Home or BootAt, drives frames with Player.Run, Step and Seed,
 * and reads private fields through World.Get. The helpers find areas by AreaIndex, count busy ones
 * and read labels.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using GameServer;
using Xunit;
using JALRERA.Manager;
using JALRERA.TorveLix;
using JALRERA.UI;
using Object = UnityEngine.Object;

namespace Game.Tests
{
	/// <summary>Home: chores, story points and level up, help items, status.</summary>
	public class HomeTests
	{
		/// <summary>
		/// Areas are looked up again on every use, so counts reflect the current frame.
		/// </summary>
		static ObjectAreaItem[] Areas { get { return Object.FindObjectsOfType<ObjectAreaItem>(); } }
		/// <summary>
		/// AreaIndex is a string, so the int is compared through its text; First throws if no area
		/// has that index.
		/// </summary>
		static ObjectAreaItem Area(int index) { return Areas.First(a => a.AreaIndex == index.ToString()); }
		/// <summary>
		/// Any type but Empty counts as busy, so dust counts as well as chores. A save value of -1
		/// puts dust in an area.
		/// </summary>
		static int Busy() { return Areas.Count(a => a.Type != ObjectType.Empty); }
		static T Item<T>(int area) where T : Component { return Area(area).ObjectItem.GetComponent<T>(); }
		static string Txt(object target, string field) { return World.Get<Text>(target, field).text; }
		static HomeHeader Header { get { return World.Find<HomeHeader>(); } }
		static HelpItemContentsPanel Panel { get { return World.Get<HelpItemContentsPanel>(HomeScene.Instance, "_helpItemContents"); } }
		static string Badge(string field) { return Txt(World.Get<Badge>(HomeScene.Instance, field), "_txtValue"); }
		static GameObject Workings { get { return World.Get<Spine.Unity.SkeletonAnimation>(HomeScene.Instance, "_workingsAnimation").gameObject; } }

		static void Collect(WorkBaloonItem balloon)
		{
			// i runs from 0 to TapCount inclusive, so a chore with TapCount 4 gets 5 taps: four
			// that fade it and a fifth that collects it.
			for (int i = 0; i <= balloon.Work.TapCount(); i++) World.Tap(balloon);
		}

		static void AwayFor(double seconds)
		{
			// PauseDateTime is set while paused to the given seconds before now, so resuming sees
			// that span as time away. One Step lets the game act on it before the caller counts
			// areas.
			Player.Pause(true);
			GameManager.PauseDateTime = DateTime.Now.AddSeconds(-seconds);
			Player.Pause(false);
			Player.Step();
		}

		static void OpenMenu(HomeMenu.Type type)
		{
			World.Tap(HomeMenu.FindHomeMemu(type));
			// The 0.6 seconds let the item panel open before its fields are read.
			Player.Run(0.6f);
		}

		static void Use() { World.Tap(World.Get<Button>(Panel, "_btnUse")); }

		/// <summary>A player past the tutorial at Home; dispose the server.</summary>
		static LocalServer Home(Action<BCSaveData> prepare = null, LocalServer server = null)
		{
			// A caller may pass a server it has already set up, as the header test does for
			// pr_app.json; otherwise a quiet one is made. Either way it is returned for the caller
			// to dispose.
			server = server ?? World.QuietServer();
			World.BootAfterTutorial(server.Url, prepare);
			return server;
		}

		/// <summary>A registered player who quit at the given tutorial step, back at Home.</summary>
		static void BootAt(TutorialScene step, Action<BCSaveData> prepare)
		{
			// A fresh temporary folder per call keeps saves from earlier boots out of this one.
			var folder = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
			Player.Reset();
			Application.persistentDataPath = folder;
			var save = new BCSaveData();
			save.ChangeName("TorveLix");
			prepare(save);
			save.Save();
			// The step is stored by its enum name under Key_TutorialScene before boot, so Home
			// resumes at that tutorial step.
			PlayerPrefs.SetString("Key_TutorialScene", step.ToString());
			World.BootToHome(folder);
		}

		[Fact]
		public void ChoresAppearOverTimeAndACollectedBalloonFillsTheMeterUpToTheNextEpisode()
		{
			// Area 2 starts with chore ID_1 as the only busy area, and one WorkingBaloonTime later
			// a second chore has appeared.
			using var server = Home(s => { s.ScenarioPoint = 25; s.ObjectAreas["2"] = "ID_1"; });
			var balloon = Item<WorkBaloonItem>(2);
			Assert.Equal("お買い物", Txt(balloon, "_txtWork"));
			Assert.Equal(1, Busy());
			Player.Run(GameManager.WorkingBaloonTime);
			Assert.Equal(2, Busy());

			// Collecting ID_1 from 25 points brings episode EP1 in TorveLixTalk. Once it closes,
			// the save is at scenario level 2 with 35 points, and only the chore spawned earlier
			// remains.
			Collect(balloon);
			Assert.Equal("1", Badge("_badgeWorks"));
			Assert.True(Player.RunUntil(() => SceneName.ActiveNow == SceneName.TorveLixTalk, 10f));
			Assert.Contains("AdvEngine: scenario EP1", string.Concat(Player.Logs));
			World.CloseEpisode();
			Player.Run(2f);
			Assert.Equal(2, GameManager.SaveData.ScenarioLevel);
			Assert.Equal(35, GameManager.SaveData.ScenarioPoint);
			// The header shows the points still needed. The values in these tests fit a scenario
			// level 2 threshold of 300: 35 gives 265, 100 gives 200 and 290 gives 10.
			Assert.Equal("265pt", Txt(Header, "_txtScenarioLevel"));
			Assert.Equal(1, Busy());
			World.NoExceptions();
		}

		[Fact]
		public void ABalloonFadesWithEachTapAndIsCollectedOnTheTapAfterItsCount()
		{
			using var server = Home(s => s.ObjectAreas["0"] = "ID_4");
			var balloon = Item<WorkBaloonItem>(0);
			Assert.Equal(4, balloon.Work.TapCount());
			// After four taps the area is still Works and the label's alpha is 0.25. The fifth tap
			// empties the area, and ID_4 turns out to be worth 25 points.
			for (int i = 0; i < 4; i++) World.Tap(balloon);
			Assert.Equal(ObjectType.Works, Area(0).Type);
			Assert.Equal(0.25f, World.Get<Text>(balloon, "_txtWork").color.a, 3);
			World.Tap(balloon);
			Assert.Equal(ObjectType.Empty, Area(0).Type);
			Player.Run(1f);
			Assert.Equal(25, GameManager.SaveData.ScenarioPoint);
			World.NoExceptions();
		}

		[Fact]
		public void DustAlwaysGivesATicketInTheTutorialAndOnlyOnAHitAfterIt()
		{
			// At the Ticket tutorial step even the Miss seed gives a ticket. The dust moves under
			// DustBox's parent, is destroyed within a second (Unity's == null is true for
			// destroyed objects), and a ticket dialog follows.
			BootAt(TutorialScene.Ticket, s => { });
			var dust = Areas.Single(a => a.Type == ObjectType.Dust).ObjectItem;
			Player.Seed(Miss);
			World.Tap(dust);
			Assert.Same(GameObject.Find("DustBox").transform.parent, dust.transform.parent);
			Player.Run(1f);
			Assert.True(dust == null);
			Assert.Equal(1, GameManager.SaveData.FriendTickets);
			Assert.True(Player.RunUntil(() => World.DialogShown() && World.DialogText().StartsWith("ガチャのチケットをゲットしました"), 3f));

			// This second boot is past the tutorial with two dust areas, where the draw decides:
			// Miss gives nothing and Hit gives one ticket, shown in the header.
			using var server = Home(s => { s.ObjectAreas["0"] = "-1"; s.ObjectAreas["1"] = "-1"; });
			Player.Seed(Miss);
			World.Tap(Item<DustItem>(0));
			Player.Run(1f);
			Assert.Equal(0, GameManager.SaveData.FriendTickets);
			Player.Seed(Hit);
			World.Tap(Item<DustItem>(1));
			Player.Run(1f);
			Assert.Equal(1, GameManager.SaveData.FriendTickets);
			Assert.Equal("1 枚", Txt(Header, "_txtTicketCount"));
			World.NoExceptions();
		}

		// Seeds whose next draws in 0..99 are 10 or more (miss) or under 10 (hit).
		const int Miss = 2, Hit = 35;

		[Fact]
		public void TimeAwayBringsOneChorePerIntervalUpToTheEmptyAreas()
		{
			using var server = Home(s => s.ObjectAreas["0"] = "-1");
			// One dust area plus one chore per full interval: 3.5 intervals bring 3 chores, so 4
			// areas are busy. After 100 more intervals only the empty areas have filled, leaving 8
			// entries in ObjectAreas.
			AwayFor(GameManager.WorkingBaloonTime * 3.5);
			Assert.Equal(4, Busy());
			AwayFor(GameManager.WorkingBaloonTime * 100);
			Assert.Equal(8, GameManager.SaveData.ObjectAreas.Count);
			World.NoExceptions();
		}

		[Fact]
		public void PointsBeyondTheNextLevelAreCarriedIntoTheLevelAfter()
		{
			// 29 points plus chore ID_5 pass more than one episode, so two are closed and EP2 is
			// logged. The surplus carries over to 329 points at scenario level 3, shown as 371pt
			// to go.
			using var server = Home(s => { s.ScenarioPoint = 29; s.Level = 10; s.ObjectAreas["0"] = "ID_5"; });
			Collect(Item<WorkBaloonItem>(0));
			World.CloseEpisode();
			World.CloseEpisode();
			Assert.Contains("AdvEngine: scenario EP2", string.Concat(Player.Logs));
			Player.Run(2f);
			Assert.Equal(3, GameManager.SaveData.ScenarioLevel);
			Assert.Equal(329, GameManager.SaveData.ScenarioPoint);
			Assert.Equal("371pt", Txt(Header, "_txtScenarioLevel"));
			World.NoExceptions();
		}

		[Fact]
		public void MarisHelpClearsEveryAreaReachesTheNextLevelAndWithoutTheItemThePanelOffersTheShop()
		{
			// One Maris help item, chores ID_1 and ID_6, and dust in the six other areas; using
			// the item must clear all eight areas within 3 seconds.
			using var server = Home(s =>
			{
				s.Items["ID_100005"] = 1; s.ScenarioPoint = 10; s.ObjectAreas["0"] = "ID_1"; s.ObjectAreas["1"] = "ID_6";
				for (int i = 2; i < 8; i++) s.ObjectAreas[i.ToString()] = "-1";
			});
			// With this seed the six dust areas draw 19, 50, 48, 82, 9 and 10 of 100.
			Player.Seed(868);
			OpenMenu(HomeMenu.Type.Item);
			Assert.Equal("マリスのお手伝い", Txt(Panel, "_txtTitle"));
			Assert.Equal("残り\t\t1個", Txt(Panel, "_txtCount"));
			Assert.False(World.Get<Button>(Panel, "_btnToShop").gameObject.activeSelf);
			Use();
			Assert.True(Player.RunUntil(() => Busy() == 0, 3f));
			// A draw under 10 gives a ticket: only the 9.
			Assert.Equal(1, GameManager.SaveData.FriendTickets);
			// Clearing everything reaches the next level, so one episode is closed here.
			// Afterwards the save holds 30 points at scenario level 2, the item is spent,
			// ObjectAreas is empty and the works badge counts the two chores collected.
			World.CloseEpisode();
			Assert.Equal(30, GameManager.SaveData.ScenarioPoint);
			Assert.Equal(2, GameManager.SaveData.ScenarioLevel);
			Assert.Equal(0, GameManager.SaveData.CountItem("ID_100005"));
			Assert.Empty(GameManager.SaveData.ObjectAreas);
			Assert.Equal("2", Badge("_badgeWorks"));

			// With no item left, the reopened panel hides Use and offers the shop button, which
			// leads to the Shop scene.
			OpenMenu(HomeMenu.Type.Item);
			Assert.EndsWith("アイテムがありません！", Txt(Panel, "_txtAbout"));
			Assert.False(World.Get<Button>(Panel, "_btnUse").gameObject.activeSelf);
			World.Tap(World.Get<Button>(Panel, "_btnToShop"));
			Assert.True(Player.RunUntil(() => SceneName.ActiveNow == SceneName.Shop, 5f));
			World.NoExceptions();
		}

		[Fact]
		public void MiyashiroBringsChoresAtTheBoostIntervalWithTheCountdownInTheWorkLabel()
		{
			// Item ID_100006 sits under the Miyashiro menu. After 2.5 seconds of boost at least
			// three areas are busy, the work label shows a decimal countdown and the workings
			// animation is active.
			using var server = Home(s => s.Items["ID_100006"] = 1);
			OpenMenu(HomeMenu.Type.Miyashiro);
			Assert.Equal("お仕事の招き猫", Txt(Panel, "_txtTitle"));
			Use();
			Player.Run(2.5f);
			Assert.True(Busy() >= 3);
			Assert.Matches(@"^\d\.\d+$", Txt(HomeScene.Instance, "_txtWork"));
			Assert.True(Workings.activeSelf);
			World.NoExceptions();
		}

		[Fact]
		public void AnExpiredBoostRestoresTheLabelAndTheNormalInterval()
		{
			using var server = Home(s => s.Items["ID_100006"] = 1);
			// A zero boost limit makes the boost lapse at once. No chore spawns over the next 3
			// seconds, and the label and the animation return to normal.
			GameManager.WorkingBoostLimit = 0;
			OpenMenu(HomeMenu.Type.Miyashiro);
			Use();
			Player.Run(1f);
			var busy = Busy();
			Player.Run(3f);
			Assert.Equal(busy, Busy());
			Assert.Equal("お仕事", Txt(HomeScene.Instance, "_txtWork"));
			Assert.False(Workings.activeSelf);
			World.NoExceptions();
		}

		[Fact]
		public void InTheTutorialMarisPaysOutTenPointsShortOfTheNextLevel()
		{
			// The player quit at the Maris step with all 8 areas filled. Tapping the tutorial
			// picture and accepting Maris's help clears them to 290 points, 10 short of the level,
			// and the tutorial moves on to Shop.
			BootAt(TutorialScene.Maris, s => { s.Level = 10; s.ScenarioLevel = 2; s.ScenarioPoint = 30; });
			Assert.True(Player.RunUntil(() => UIManager.IsShowTutorialIllust, 3f));
			Assert.Equal(8, Busy());
			Player.Run(1f);
			World.Tap(World.Get<Image>(World.Find<UIManager>(), "_imageTutorial"));
			Assert.True(Player.RunUntil(() => World.DialogShown() && World.DialogText().StartsWith("マリスのお手伝い"), 5f));
			World.DialogYes();
			Assert.Equal(0, Busy());
			Assert.Equal(2, GameManager.SaveData.ScenarioLevel);
			Assert.Equal(290, GameManager.SaveData.ScenarioPoint);
			Assert.Equal("10pt", Txt(Header, "_txtScenarioLevel"));
			Assert.Equal(TutorialScene.Shop, TutorialManager.CurrentScene);
			World.NoExceptions();
		}

		[Fact]
		public void TheHeaderFooterAndBadgesShowTheStatusAndThePromotedAppComesFromTheServer()
		{
			var server = World.QuietServer();
			// The promoted-app JSON is registered before boot so Home reads it from this server;
			// its icon URL points back at the same server.
			server.Add("/json/pr_app.json", "{\"is_show\":\"1\",\"Android\":[{\"is_show\":\"1\",\"title\":\"Another\",\"url\":\"https://apps.example/another\",\"icon\":\"" + server.Url + "/images/icon.png\"}]}");
			using var _ = Home(s =>
			{
				s.Level = 3; s.ScenarioLevel = 2; s.ScenarioPoint = 100; s.FriendTickets = 1234; s.Dia = 5;
				// Stamina 2 with StaminaRecovery a minute in the past shows 2 / 3 and a time
				// starting 13:. After MaxRecoveryStamina and just over a second, the footer shows
				// 3 / 3 and --:--.
				s.Stamina = 2; s.StaminaRecovery = DateTime.Now.AddMinutes(-1);
				s.AddWork("ID_1"); s.AddWork("ID_2"); s.ShowWork("ID_2"); s.AddFriend("ID_3"); s.AddFriend("ID_4");
			}, server);
			Assert.Equal("駆け出しメイド", Txt(Header, "_txtMaidTitle"));
			Assert.Equal("3", Txt(Header, "_txtMaidLevel"));
			Assert.Equal("200pt", Txt(Header, "_txtScenarioLevel"));
			Assert.Equal("1,234 枚", Txt(Header, "_txtTicketCount"));
			Assert.Equal("5 個", Txt(Header, "_txtDiaCount"));
			// Two works added with one shown leave a works badge of 1; two friends added give a
			// friends badge of 2.
			Assert.Equal("1", Badge("_badgeWorks"));
			Assert.Equal("2", Badge("_badgeFriends"));

			var footer = World.Find<HomeFooter>();
			Assert.Equal("2 / 3", Txt(footer, "_txtStamina"));
			Assert.StartsWith("13:", Txt(footer, "_txtStaminaRecoveryTime"));
			GameManager.SaveData.MaxRecoveryStamina();
			Player.Run(1.1f);
			Assert.Equal("3 / 3", Txt(footer, "_txtStamina"));
			Assert.Equal("--:--", Txt(footer, "_txtStaminaRecoveryTime"));

			// HomeStatusUpdate is called to refresh the header after the level is changed
			// directly; at scenario level 21 it reads MAX!!.
			GameManager.SaveData.ScenarioLevel = 21;
			HomeScene.HomeStatusUpdate();
			Assert.Equal("MAX!!", Txt(Header, "_txtScenarioLevel"));

			var app = World.Find<SQApps>();
			Assert.Equal("Another", app.txtAppTitle.text);
			Assert.True(app.imgAppIcon.enabled);
			World.Tap(app);
			Assert.Contains("https://apps.example/another", Application.OpenedURLs);

			// The search includes inactive objects, and the ad sample canvas's text must be
			// hidden.
			Assert.False(World.Find<AdSampleCanvas>().GetComponentInChildren<Text>(true).gameObject.activeSelf);
			World.NoExceptions();
		}

		[Theory]
		[InlineData(HomeMenu.Type.Shop)]
		[InlineData(HomeMenu.Type.Option)]
		[InlineData(HomeMenu.Type.Story)]
		public void TheShopOptionsAndStoriesGoBackHomeByTheirBackButton(HomeMenu.Type menu)
		{
			using (var server = World.QuietServer())
			{
				World.BootAfterTutorial(server.Url);
				World.Tap(HomeMenu.FindHomeMemu(menu));
				// Each menu must load a scene other than Home that holds a SceneBackHome, and
				// tapping that returns Home within 5 seconds.
				Assert.True(Player.RunUntil(() => SceneName.ActiveNow != SceneName.Home && World.Find<SceneBackHome>() != null, 5f));
				World.Tap(World.Find<SceneBackHome>());
				Assert.True(Player.RunUntil(() => SceneName.ActiveNow == SceneName.Home, 5f));
				World.NoExceptions();
			}
		}

		[Fact]
		public void TheMascotRunsToATapToAttackOrAttacksAtOnceWhenNearAndATouchBubbleReportsItsTap()
		{
			using var server = Home();
			// The side-view skeleton is shown only while the mascot acts. A far touch plays run on
			// track 1 and then attack on track 2, and the side view hides again 1.5 seconds later.
			var yui = World.Get<AnimationSDYUI>(HomeScene.Instance, "_animationYUI");
			var side = World.Get<Spine.Unity.SkeletonAnimation>(yui, "_animeSide");
			// The Spine camera shows 192 screen pixels a unit around the screen's centre: (2, 1).
			Player.MousePosition = new Vector3(540 + 2 * 192, 960 + 192, 0);
			Player.PressMouseButton(0);
			Player.Step();
			Assert.True(side.gameObject.activeSelf);
			Assert.Equal("run", side.state.GetCurrent(1).Animation);
			Player.Run(1f);
			Assert.Equal(new Vector3(1.25f, 0.25f, 0), yui.transform.position);
			Assert.Equal("attack", side.state.GetCurrent(2).Animation);
			Player.Run(1.5f);
			Assert.False(side.gameObject.activeSelf);

			// A second press at the same spot, where the mascot now stands, leaves track 1 empty
			// and attacks at once.
			Player.PressMouseButton(0);
			Player.Step();
			Assert.Null(side.state.GetCurrent(1));
			Assert.Equal("attack", side.state.GetCurrent(2).Animation);

			// The touch bubble rises over half a second. Tapping it calls Selected and hides its
			// image, and it is destroyed about a second later.
			var bubble = World.Find<BubbleEffect>();
			var tapped = false;
			bubble.Selected = () => tapped = true;
			var y = bubble.transform.localPosition.y;
			Player.Run(0.5f);
			Assert.True(bubble.transform.localPosition.y > y);
			World.Tap(bubble);
			Assert.True(tapped);
			Assert.False(bubble.GetComponent<Image>().enabled);
			Player.Run(1.1f);
			Assert.True(bubble == null);
			World.NoExceptions();
		}
	}
}
