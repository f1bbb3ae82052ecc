/*
 * Drives the Works, Friends and Gacha scenes end to end. Each scene test boots a player past the
 * tutorial with a save shaped by a prepare callback. It then reaches the scene through a Home menu
 * button with Collections.Open, and reads list cells, the detail popup and Home's badges through
 * private fields with Get. Collections.Tap waits for the opened scene's component and runs one
 * more second before returning it. The lottery test skips the scenes and draws straight from the
 * friends table under a fixed seed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using JALRERA.Manager;
using JALRERA.TorveLix;
using JALRERA.UI;
using static Example.Build;

namespace Game.Tests
{
	/// <summary>Opens the Works, Friends and Gacha scenes and reads them.</summary>
	static class Collections
	{
		/// <summary>A finished player (save prepared), the scenes registered, and the menu's scene opened.</summary>
		public static T Open<T>(HomeMenu.Type menu, Action<BCSaveData> prepare) where T : Component
		{
			// The using block ends with the boot, so the server is disposed before the menu button
			// is tapped. prepare may be null, as the Friends and Gacha tests pass.
			using (var server = World.QuietServer()) World.BootAfterTutorial(server.Url, prepare);
			return Tap<T>(HomeMenu.FindHomeMemu(menu));
		}

		/// <summary>Taps the button and waits until the T of the scene it opens has started.</summary>
		public static T Tap<T>(Component button) where T : Component
		{
			World.Tap(button);
			// Fails the test if no T appears within 5 seconds. After one more second, Find is
			// called again rather than the first hit being kept.
			Assert.True(Player.RunUntil(() => World.Find<T>() != null, 5f));
			Player.Run(1f);
			return World.Find<T>();
		}

		/// <summary>
		/// Cells are read from the one BaseListScene in hierarchy order, so index 2 is the third
		/// cell as laid out.
		/// </summary>
		public static List<T> Cells<T>() where T : Component { return World.Find<BaseListScene>().GetComponentsInChildren<T>().ToList(); }
		/// <summary>
		/// The detail popup counts as open while the GameObject of its _popupContens tween is
		/// active. The field name must be spelt as the scene spells it.
		/// </summary>
		public static bool Shown(BaseListPopupContentsScene scene) { return Get<TweenAnimeObject>(scene, "_popupContens").gameObject.activeSelf; }
		/// <summary>
		/// scene is typed object so that Badge components can be read as well as scenes, as the
		/// friends badge check does.
		/// </summary>
		public static string Text(object scene, string field) { return Get<Text>(scene, field).text; }
	}

	public class WorksTests
	{
		[Fact]
		public void TheWorksListShowsEveryChoreAndATapShowsItsDetailAtTheMaidLevel()
		{
			// Level 3 with ID_3 added and shown makes the third cell collected, and its detail
			// gives the 3 taps and 60 points asserted below.
			var scene = Collections.Open<WorkScene>(HomeMenu.Type.Work, save => { save.Level = 3; save.AddWork("ID_3"); save.ShowWork("ID_3"); });
			var cells = Collections.Cells<WorkItemCell>();
			// There is one cell per row of the works table, whether it has been collected or not.
			Assert.Equal(Google2u.Works.Instance.Rows.Count, cells.Count);
			var picture = Get<Image>(cells[2], "_imgWork");
			Assert.True(picture.enabled && picture.sprite.name == "ID_3");

			World.Tap(Get<Button>(cells[2], "_btnWork"));
			Player.Run(1f);
			Assert.True(Collections.Shown(scene));
			Assert.Equal("アイロンがけ", Collections.Text(scene, "_txtWorksName"));
			Assert.Equal("3回", Collections.Text(scene, "_txtWorksTapCount"));
			Assert.Equal("60", Collections.Text(scene, "_txtWorksPoints"));
			Assert.Equal("ID_3", Get<Image>(scene, "_imgWork").sprite.name);
			World.NoExceptions();
		}

		[Fact]
		public void ANewWorkLosesItsMarkOnceOpenedAndAnUncollectedOneCannotBeTapped()
		{
			// ID_2 is added but not shown, which lights the works badge and the second cell's new
			// icon; the first cell is left uncollected.
			var scene = Collections.Open<WorkScene>(HomeMenu.Type.Work, save => save.AddWork("ID_2"));
			var badge = Get<Badge>(HomeScene.Instance, "_badgeWorks");
			Assert.True(badge.gameObject.activeSelf);
			var cells = Collections.Cells<WorkItemCell>();
			// An uncollected cell shows its empty image, and tapping it must leave the popup
			// closed.
			Assert.True(Get<Image>(cells[0], "_imgEmpty").enabled);
			World.Tap(Get<Button>(cells[0], "_btnWork"));
			Player.Run(1f);
			Assert.False(Collections.Shown(scene));

			Assert.True(Get<GameObject>(cells[1], "_newIcon").activeSelf);
			World.Tap(Get<Button>(cells[1], "_btnWork"));
			Player.Run(1f);
			// The popup closes through its child named btnClose. The new icon, the badge and the
			// save are checked only after this close.
			World.Tap(Get<TweenAnimeObject>(scene, "_popupContens").transform.Find("btnClose"));
			Player.Run(1f);
			Assert.False(Collections.Shown(scene));
			Assert.False(Get<GameObject>(Collections.Cells<WorkItemCell>()[1], "_newIcon").activeSelf);
			Assert.False(badge.gameObject.activeSelf);
			// The ID_2 entry stays in CompleteWorks and holds false after viewing.
			Assert.False(GameManager.SaveData.CompleteWorks["ID_2"]);
			World.NoExceptions();
		}
	}

	public class FriendsTests
	{
		[Fact]
		public void FriendsCountTheMetPerTabAndAMetFriendsDetailShowsWhoTheyAre()
		{
			// Both friends sit in the second tab, so it reads 2 / 9 while the other tabs read 0.
			// The first tab is the one listed on open, with 10 cells.
			var scene = Collections.Open<FriendScene>(HomeMenu.Type.Friends, save => { save.AddFriend("ID_2"); save.AddFriend("ID_5"); });
			Assert.Equal("0 / 10", Collections.Text(scene, "_txtTabCatsCount"));
			Assert.Equal("2 / 9", Collections.Text(scene, "_txtTabDogsCount"));
			Assert.Equal("0 / 9", Collections.Text(scene, "_txtTabSmallsCount"));
			Assert.Equal(10, Collections.Cells<FriendItemCell>().Count);

			// Toggle 1 is the second tab. After it the list holds that tab's 9 cells, and the
			// first of them is ID_2, still marked new.
			World.Tap(Get<List<Toggle>>(scene, "_helpTabToggles")[1]);
			Player.Run(1f);
			var cells = Collections.Cells<FriendItemCell>();
			Assert.Equal(9, cells.Count);
			Assert.True(Get<GameObject>(cells[0], "_newIcon").activeSelf);
			World.Tap(Get<Button>(cells[0], "_btnFriend"));
			Player.Run(1f);
			Assert.True(Collections.Shown(scene));
			Assert.Equal("チョコ <color=#FF9CDCFF>♀</color>", Collections.Text(scene, "_txtName_Sex"));
			Assert.Equal("種類：チワワ", Collections.Text(scene, "_txtAnimalType"));
			Assert.Equal("出会いやすい日：日曜日", Collections.Text(scene, "_txtWeeklyValue"));
			var picture = Get<Image>(scene, "_imgCharacter");
			Assert.True(picture.sprite.name == "ID_2" && picture.color == Color.white && Get<Image>(scene, "_imgCharaShadow").enabled);
			// Of the three background images, only the second is active.
			Assert.Equal(new[] { false, true, false }, Get<List<Image>>(scene, "_imgBackgrounds").Select(i => i.gameObject.activeSelf));
			// Viewing ID_2 leaves ID_5 unseen, so the friends badge reads 1.
			Assert.Equal("1", Collections.Text(Get<Badge>(HomeScene.Instance, "_badgeFriends"), "_txtValue"));
			World.NoExceptions();
		}

		[Fact]
		public void AFriendNotMetShowsASilhouette()
		{
			// A null prepare leaves no friend met. The third cell of the first tab holds sprite
			// ID_7.
			var scene = Collections.Open<FriendScene>(HomeMenu.Type.Friends, null);
			World.Tap(Get<Button>(Collections.Cells<FriendItemCell>()[2], "_btnFriend"));
			Player.Run(1f);
			Assert.True(Collections.Shown(scene));
			Assert.Equal("？？？", Collections.Text(scene, "_txtName_Sex"));
			Assert.Equal("種類：？？？", Collections.Text(scene, "_txtAnimalType"));
			Assert.Equal("出会いやすい日：月曜日", Collections.Text(scene, "_txtWeeklyValue"));
			var picture = Get<Image>(scene, "_imgCharacter");
			// An unmet friend keeps its own sprite but tinted black, with no shadow and no
			// background. Its name and type are hidden, but its weekday is still shown.
			Assert.True(picture.sprite.name == "ID_7" && picture.color == Color.black && !Get<Image>(scene, "_imgCharaShadow").enabled);
			Assert.DoesNotContain(Get<List<Image>>(scene, "_imgBackgrounds"), i => i.gameObject.activeSelf);
			World.NoExceptions();
		}
	}

	public class GachaTests
	{
		[Fact]
		public void ATicketSendsMarisOutAndSheComesBackWithAFriend()
		{
			// With two tickets the label reads × 2. One tap on Maris spends a ticket and records
			// exactly one met friend before any frame runs.
			var scene = Collections.Open<GachaScene>(HomeMenu.Type.Gacha, save => save.FriendTickets = 2);
			Assert.Equal("× 2枚", Collections.Text(scene, "_txtTicketCount"));
			var panel = Get<GameObject>(scene, "_gachaPanel");
			World.Tap(Get<GameObject>(scene, "_objectMaris"));
			Assert.Equal(1, GameManager.SaveData.FriendTickets);
			var met = GameManager.SaveData.CompleteFriends.Keys.Single();
			// The effect moves across three Spine tracks: Cutin on track 0, then Box_open on track
			// 1 within 2 seconds. Box_wait on track 2 follows once the result has grown to scale 2
			// and 2 more seconds have run.
			var effect = Get<SkeletonAnimation>(scene, "_gachaEffect").state;
			Assert.True(panel.activeSelf && effect.GetCurrent(0).Animation == "Cutin");
			Assert.True(Player.RunUntil(() => effect.GetCurrent(1)?.Animation == "Box_open", 2f));
			var result = Get<SpriteRenderer>(scene, "_gachaResult");
			Assert.True(Player.RunUntil(() => result.transform.localScale == Vector3.one * 2f, 2f));
			// The result sprite is named after the drawn friend, the only key in CompleteFriends.
			Assert.Equal(met, result.sprite.name);
			Player.Run(2f);
			Assert.Equal("Box_wait", effect.GetCurrent(2)?.Animation);

			// Tapping the panel hides it. After that the ticket label reads × 1 and the friends
			// badge is lit for the new friend.
			World.Tap(panel);
			Assert.True(Player.RunUntil(() => !panel.activeSelf, 2f));
			Assert.Equal("× 1枚", Collections.Text(scene, "_txtTicketCount"));
			Assert.True(Get<Badge>(HomeScene.Instance, "_badgeFriends").gameObject.activeSelf);
			World.NoExceptions();
		}

		[Fact]
		public void WithNoTicketThePopupOffersTheShopOrHome()
		{
			// With no tickets the popup is already shown when the scene starts, and tapping Maris
			// leaves the gacha panel inactive.
			var scene = Collections.Open<GachaScene>(HomeMenu.Type.Gacha, null);
			var popup = Get<TweenAnimeObject>(scene, "_popupContens");
			Assert.True(popup.IsShown);
			World.Tap(Get<GameObject>(scene, "_objectMaris"));
			Assert.False(Get<GameObject>(scene, "_gachaPanel").activeSelf);
			World.Tap(popup.transform.Find("btnClose"));
			Assert.True(Player.RunUntil(() => SceneName.ActiveNow == SceneName.Home, 3f));

			// Back at Home the player is already booted, so the scene is reopened with Tap rather
			// than Open.
			scene = Collections.Tap<GachaScene>(HomeMenu.FindHomeMemu(HomeMenu.Type.Gacha));
			World.Tap(Get<TweenAnimeObject>(scene, "_popupContens").transform.Find("btnShop"));
			Assert.True(Player.RunUntil(() => SceneName.ActiveNow == SceneName.Shop, 3f));
			World.NoExceptions();
		}

		[Fact]
		public void TheLotteryDrawsTodaysFriendsMostlyAndByRankNeverNothing()
		{
			// Seed 3 fixes all 5000 draws. Today's weekday, taken from DateTime.Now, should get
			// about 65%, and ranks 1 to 4 about 35, 30, 25 and 10%; the ranges allow 2 to 3 points
			// either way.
			Player.Seed(3);
			var draws = Enumerable.Range(0, 5000).Select(i => Google2u.Friends.Instance.Lottery()).ToList();
			Assert.DoesNotContain(null, draws);
			var today = draws.Count(row => row.DayOfWeeks() == DateTime.Now.DayOfWeek) / 5000f;
			Assert.InRange(today, 0.62f, 0.69f);
			var ranks = new[] { 1, 2, 3, 4 }.Select(r => draws.Count(row => row._Rank == r) / 5000f).ToArray();
			Assert.InRange(ranks[0], 0.32f, 0.38f);
			Assert.InRange(ranks[1], 0.27f, 0.33f);
			Assert.InRange(ranks[2], 0.22f, 0.28f);
			Assert.InRange(ranks[3], 0.08f, 0.12f);
		}
	}
}
