/*
 * Walks the first-run tutorial through the live game and checks how TutorialManager moves between
 * steps. Small helpers wrap the recurring waits: an asserted RunUntil, waiting for a given step,
 * closing an illustration while reporting its sprite name, tapping the pointed menu, confirming a
 * dialog and returning Home. The long test goes from Home through quiz, work, Maris, shop, ticket,
 * gacha and login bonus in the order the steps require. Shorter tests cover the back key, the rule
 * that Next only advances from the expected step, persistence across pause and restart, and
 * StartTutorial's callbacks.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using JALRERA.Manager;
using JALRERA.TorveLix;
using JALRERA.UI;

namespace Game.Tests
{
	public class TutorialTests
	{
		/// <summary>
		/// Every wait is asserted, so a step that never arrives fails the test at that point rather
		/// than later.
		/// </summary>
		static void Until(System.Func<bool> condition, float seconds = 10f) { Assert.True(Player.RunUntil(condition, seconds)); }

		static void Step(TutorialScene step) { Until(() => TutorialManager.CurrentScene == step); }

		/// <summary>Waits for the tutorial illustration and taps it away once it can be closed.</summary>
		static string CloseIllust()
		{
			// The sprite name is read before the tap so the caller can check which illustration
			// was shown.
			Until(() => UIManager.IsShowTutorialIllust);
			var image = World.Get<Image>(World.Find<UIManager>(), "_imageTutorial");
			var name = image.sprite.name;
			// The image's button is enabled only once the illustration may be closed; a tap before
			// that would not close it.
			Until(() => image.GetComponent<Button>().enabled);
			World.Tap(image);
			return name;
		}

		/// <summary>Taps the menu the hand points at; the other buttons are off meanwhile.</summary>
		static void TapPointed(HomeMenu.Type type)
		{
			var menu = HomeMenu.FindHomeMemu(type);
			Assert.True(World.Get<RectTransform>(World.Find<UIManager>(), "_imgHandArrow").gameObject.activeSelf);
			// Checks a different menu than the pointed one, Option when Story is pointed and Story
			// otherwise, to show the rest of Home is locked.
			Assert.False(HomeMenu.FindHomeMemu(type == HomeMenu.Type.Story ? HomeMenu.Type.Option : HomeMenu.Type.Story).GetComponent<Button>().enabled);
			World.Tap(menu);
		}

		static void CloseDialog() { Until(World.DialogShown); World.DialogYes(); }

		/// <summary>
		/// The extra second lets Home finish reacting before the next assertion.
		/// </summary>
		static void Back() { World.Tap(World.Find<SceneBackHome>()); Until(() => SceneName.ActiveNow == SceneName.Home); Player.Run(1f); }

		[Fact]
		public void ANewPlayerWalksTheWholeTutorial()
		{
			using (var server = World.QuietServer())
			{
				World.Boot(null, server.Url);
				// Home shows the first illustration only after the name is typed in, which is what
				// World.Typing is used for here.
				Until(World.Typing(() => SceneName.ActiveNow == SceneName.Home && UIManager.IsShowTutorialIllust));
				Assert.Equal("Home_1", CloseIllust());
				Assert.Equal("Home_2", CloseIllust());
				Assert.False(HomeMenu.FindHomeMemu(HomeMenu.Type.Quiz).GetComponent<Button>().enabled);
				var balloons = Object.FindObjectsOfType<WorkBaloonItem>();
				// The counts and the later step checks assume exactly three work balloons on Home.
				Assert.Equal(3, balloons.Length);
				// The third balloon may come too late: reaching the episode locks input for the level-up.
				foreach (var b in balloons)
					for (int i = 0; i <= b.Work.TapCount() && UIManager.EventSystemEnable; i++) { Player.Tap(b); Player.Step(); }
				Until(() => SceneName.ActiveNow == SceneName.TorveLixTalk);
				// Finishing the balloons plays episode 2, so the step is already Quiz and the
				// saved level is 2.
				Assert.Equal(TutorialScene.Quiz, TutorialManager.CurrentScene);
				Assert.Equal(2, GameManager.SaveData.ScenarioLevel);
				World.CloseEpisode();
				CloseDialog();
				TapPointed(HomeMenu.Type.Quiz);
				Until(() => SceneName.ActiveNow == SceneName.Quiz);
				Assert.Equal("Quiz_1", CloseIllust());
				Assert.Equal("Quiz_2", CloseIllust());
				var level = Object.FindObjectsOfType<QuizLevelItem>().First(l => l.QuizLevel._QuizLevelID == 1);
				World.Tap(level);
				// During the tutorial the level dialog hides its No button, so only Yes can be
				// chosen.
				Assert.False(World.Get<Button>(UIManager.LastDialog(), "btnNo").gameObject.activeSelf);
				CloseDialog();
				var quiz = World.Find<QuizScene>();
				var box = World.Get<MessageBox>(quiz, "_messageBoxQuiz");
				Until(() => World.Get<Text>(box, "_txtMessage").text == "これからクイズを始める。\n準備はいいか？");
				Player.Run(0.5f);
				World.Tap(World.Get<Button>(box, "_btnNextArrow"));
				var hint = World.Get<TweenAnimeObject>(quiz, "_panelTutorialHint");
				Until(() => hint.IsShown);
				Player.Run(1f);
				// The hint is up while four quiz choices are shown; closing it moves the step to
				// Work.
				Assert.Equal(4, World.Get<Transform>(quiz, "_quizSelections").GetComponentsInChildren<QuizSelectionItem>().Length);
				World.Tap(hint.transform.Find("btnClose"));
				Step(TutorialScene.Work);
				Back();

				TapPointed(HomeMenu.Type.Work);
				Assert.Equal("Work_1", CloseIllust());
				Step(TutorialScene.Maris);
				Back();

				Assert.Equal("Maris_1", CloseIllust());
				// Points are saved before the Maris dialog so that a later rise can be seen while
				// the level stays 2.
				var points = GameManager.SaveData.ScenarioPoint;
				CloseDialog();
				Step(TutorialScene.Shop);
				Until(() => GameManager.SaveData.ScenarioPoint > points);
				Assert.Equal(2, GameManager.SaveData.ScenarioLevel);
				// At the shop step every object area on Home is still Empty.
				Assert.DoesNotContain(Object.FindObjectsOfType<ObjectAreaItem>(), a => a.Type != ObjectType.Empty);
				CloseDialog();

				Step(TutorialScene.Ticket);
				Player.Run(1f);
				World.Tap(World.Find<DustItem>());
				// Tapping the dust gives exactly one friend ticket, which the gacha step then
				// uses.
				Until(() => GameManager.SaveData.FriendTickets == 1);
				CloseDialog();
				TapPointed(HomeMenu.Type.Gacha);
				Until(() => SceneName.ActiveNow == SceneName.Gacha);
				Assert.Equal("Ticket_1", CloseIllust());
				// The step already reads GameCompleted once the Ticket illustration is closed,
				// before the gacha is drawn.
				Assert.Equal(TutorialScene.GameCompleted, TutorialManager.CurrentScene);
				var gacha = World.Find<GachaScene>();
				World.Tap(World.Get<GameObject>(gacha, "_objectMaris"));
				var panel = World.Get<GameObject>(gacha, "_gachaPanel");
				Until(() => panel.GetComponent<Button>().enabled);
				World.Tap(panel);
				var popup = World.Get<TweenAnimeObject>(gacha, "_popupContens");
				Until(() => popup.IsShown);
				Player.Run(1f);
				World.Tap(popup.transform.Find("btnClose"));

				Step(TutorialScene.LoginBonus);
				// Banner 1 stays hidden for the whole tutorial and appears only at Completed.
				Assert.False(World.Find<AdfurikunUtility>().IsBannerShown(1));
				// Either a tips panel or a text ad panel may come first, so both are accepted, and
				// the first object named btnClose is tapped.
				Until(() => Object.FindObjectOfType<TipsPanel>() != null || Object.FindObjectOfType<TextADPanel>() != null, 20f);
				Player.Run(1f);
				World.Tap(GameObject.Find("btnClose"));
				Until(() => Object.FindObjectOfType<LoginBonusPanel>() != null);
				Player.Run(2f);
				World.Tap(World.Get<Button>(World.Find<LoginBonusPanel>(), "btnClose"));
				Step(TutorialScene.Completed);
				Assert.True(World.Find<AdfurikunUtility>().IsBannerShown(1));
				World.NoExceptions();
			}
		}

		[Fact]
		public void TheBackKeyDuringTheTutorialReturnsHomeAndRefreshesItsStep()
		{
			World.BootToHome();
			TutorialManager.CurrentScene = TutorialScene.Work;
			// Setting the step by hand does not redraw Home, so HomeTutorialUpdate is needed
			// before the hand points at Work.
			HomeScene.HomeTutorialUpdate();
			TapPointed(HomeMenu.Type.Work);
			Assert.Equal("Work_1", CloseIllust());
			Player.PressKey(KeyCode.Escape);
			// Escape returns Home with the work scene unloaded, and the Maris illustration shows
			// that the step was refreshed.
			Until(() => SceneName.ActiveNow == SceneName.Home && SceneManager.sceneCount == 1);
			Assert.Equal("Maris_1", CloseIllust());
			World.NoExceptions();
		}

		[Fact]
		public void TheStepMovesOnOnlyFromTheExpectedOneAndIsKeptAcrossPauseAndRestart()
		{
			var folder = World.BootToHome();
			// Next with an argument advances only when the current step matches it: Quiz from Home
			// changes nothing, while Home moves on to Quiz.
			TutorialManager.Next(TutorialScene.Quiz);
			Assert.Equal(TutorialScene.Home, TutorialManager.CurrentScene);
			TutorialManager.Next(TutorialScene.Home);
			Assert.Equal(TutorialScene.Quiz, TutorialManager.CurrentScene);
			Player.Pause(true);
			// Pausing writes the step's name to PlayerPrefs, which is where a restart reads it
			// from.
			Assert.Equal("Quiz", PlayerPrefs.GetString("Key_TutorialScene"));
			Player.Pause(false);

			// CanSpecalTutorial answers true once for each step and false when asked again for the
			// same one.
			Assert.True(TutorialManager.CanSpecalTutorial(TutorialScene.Shop));
			Assert.False(TutorialManager.CanSpecalTutorial(TutorialScene.Shop));
			Assert.True(TutorialManager.CanSpecalTutorial(TutorialScene.Ticket));

			// Next without an argument moves Quiz to Work, and booting again from the same folder
			// restores Work.
			TutorialManager.Next();
			Player.Quit();
			World.Boot(folder);
			Until(() => World.Find<TutorialManager>() != null);
			Assert.Equal(TutorialScene.Work, TutorialManager.CurrentScene);
		}

		[Fact]
		public void StartTutorialTypesTheStepsMessagesAndCallsBackOrAnswersCompletedAtOnce()
		{
			World.BootToHome();
			var started = new List<TutorialScene>();
			var completed = new List<TutorialScene>();
			TutorialManager.StartTutorial(TutorialScene.Home, started.Add, completed.Add);
			// StartTutorial reports the step as started at once, before any message is typed.
			Assert.Equal(new[] { TutorialScene.Home }, started);
			var box = World.Get<MessageBox>(World.Find<UIManager>(), "_messageBox");
			var rows = Google2u.Tutorials.Instance.Rows.FindAll(r => r._Scene == (int)TutorialScene.Home);
			var arrow = World.Get<Button>(box, "_btnNextArrow");
			// Each Home row in the Tutorials table is awaited and then skipped with the arrow; the
			// loop ends early once the completed callback has fired.
			for (int i = 0; i < rows.Count && completed.Count == 0; i++)
			{
				Until(() => World.Get<Text>(box, "_txtMessage").text == rows[i]._Text);
				Player.Run(.2f);
				World.Tap(arrow);
			}
			Assert.Equal(new[] { TutorialScene.Home }, completed);
			Assert.False(World.Get<GameObject>(World.Find<UIManager>(), "_messagePanel").activeSelf);

			TutorialManager.CurrentScene = TutorialScene.Completed;
			completed.Clear();
			// Once the tutorial is Completed, StartTutorial calls completed at once with Completed
			// and never calls started, which therefore still holds only Home.
			TutorialManager.StartTutorial(TutorialScene.Home, started.Add, completed.Add);
			Assert.Equal(new[] { TutorialScene.Completed }, completed);
			Assert.Single(started);
		}
	}
}
