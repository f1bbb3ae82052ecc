/*
 * Plays the quiz scene end to end through the running game: each test boots a player past the
 * tutorial, optionally tweaking the save first, reaches the quiz from Home's menu, then taps
 * controls and waits on what the screen shows. The helpers at the bottom look up scene members by
 * name with Get, wait with Until for at most ten seconds of play, and run fixed stretches of play
 * so animations settle before the next tap. StartLevel has to run before Pick, Hint or Current
 * mean anything, because a question is only selected once a level has begun. Assertions read both
 * the visible texts and GameManager.SaveData, so each test checks that the screen and the saved
 * progress agree.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Google2u;
using JALRERA.Manager;
using JALRERA.TorveLix;
using JALRERA.UI;
using static Example.Build;

namespace Game.Tests
{
	public class QuizTests
	{
		[Fact]
		public void PlayingALevelShowsEachExplanationThenTheSummary()
		{
			// A fresh save has only the first section open, with none of the six stars that level
			// 2 needs.
			var s = Open();
			Assert.Single(Sections(s));
			Assert.Equal("レベル2 トータル 0 / 6 個", Text(s, "_txtNextQuizConditions"));
			StartLevel(s);
			// Starting a level spends one stamina, so the full three drops to two before any
			// answer is given.
			Assert.Equal("2 / 3", Text(s, "_txtStamina"));
			// A level has three questions; the counter is read only after Answers has waited for
			// all four answers to become tappable.
			for (int i = 1; i <= 3; i++)
			{
				Answers(s);
				Assert.Equal(i + " / 3", Text(s, "_txtQuizCount"));
				// Kept before the pick because the scene moves on to the next question once the
				// result panel is closed.
				var quiz = Current(s);
				Pick(s, true);
				Until(() => Panel(s, "_panelQuizResult").IsShown);
				Assert.Equal(quiz._Description, Text(s, "_txtAnswerDescription"));
				// The answer is already in the save under the question's ID while the result panel
				// is still open.
				Assert.True(GameManager.SaveData.QuizResults[quiz._QuizID.ID()].IsAnswered(quiz._Result));
				World.Tap(Panel(s, "_panelQuizResult").transform.Find("btnClose"));
			}
			// After the third question is closed, the summary dialog comes instead of a fourth
			// question.
			Until(World.DialogShown);
			Assert.Equal("クイズ1の問題に全問正解しました！", World.DialogText());
			var rows = Get<RectTransform>(UIManager.LastDialog(), "rtKeyValuesParent").GetComponentsInChildren<DialogKeyValueText>();
			// Each row is rebuilt as key=value: 3 of 3 for this quiz, 3 of the 6 stars needed for
			// level 2, and stamina still at 2 of 3, since only starting the level spent any.
			Assert.Equal(new[] { "クイズ1 獲得数=3 / 3", "レベル2 まで=3 / 6", "スタミナ=あと2 / 3" }, rows.Select(r => Text(r, "_txtKey") + "=" + Text(r, "_txtValue")));
			World.DialogYes();
			Assert.True(Get<GameObject>(s, "_panelQuizList").activeSelf);
			Assert.Equal("3", Text(s, "_txtStarCount"));
			var level = Get<List<QuizLevelItem>>(Sections(s)[0], "_quizLevelItems")[0];
			// Every star image on the first level must hold the very same sprite object as the
			// first entry of that level's star sprites.
			Assert.All(Get<List<Image>>(level, "_clearStars"), star => Assert.Same(Get<List<Sprite>>(level, "_spriteStars")[0], star.sprite));
			World.NoExceptions();
		}

		[Fact]
		public void SectionsOpenByStarsAndTheLevelUpRewardIsGivenOnce()
		{
			// One star short of the second section, then the sixth.
			var s = Open(save => { for (int id = 1; id <= 5; id++) save.QuizResults[id.ID()] = QuizResultData.Data(Quiz.Instance.GetRow(id.ID())._Result); });
			Assert.Single(Sections(s));
			// The sixth star is written into the live save while the scene is open, so the new
			// section only appears after leaving to Home and coming back.
			GameManager.SaveData.QuizResults[6.ID()] = QuizResultData.Data(Quiz.Instance.GetRow(6.ID())._Result);
			World.Tap(GameObject.Find("btnBack"));
			Until(() => SceneName.ActiveNow == SceneName.Home);
			s = Reopen();
			// With six stars the second section opens, the next target becomes level 3 at 12
			// stars, the level shows 2, and the level-up animation is running.
			Assert.Equal(2, Sections(s).Count);
			Assert.Equal("レベル3 トータル 6 / 12 個", Text(s, "_txtNextQuizConditions"));
			Assert.Equal("2", Text(s, "_txtMaidLevel"));
			Assert.True(Get<GameObject>(s, "_animationParent").activeSelf);
			// The reward item is already held while the animation plays, before its dialog is
			// confirmed.
			Assert.Equal(1, Held(Items.rowIds.MarisHelp));
			Until(World.DialogShown);
			Assert.Contains("マリスのお手伝い", World.DialogText());
			World.DialogYes();
			Until(() => !Get<GameObject>(s, "_animationParent").activeSelf);

			World.Tap(GameObject.Find("btnBack"));
			Until(() => SceneName.ActiveNow == SceneName.Home);
			s = Reopen();
			// Six seconds of play give a repeated level-up time to show; neither the dialog nor
			// the animation may come back, and the item count stays at one.
			Player.Run(6f);
			Assert.False(World.DialogShown() || Get<GameObject>(s, "_animationParent").activeSelf);
			Assert.Equal(1, Held(Items.rowIds.MarisHelp));
			World.NoExceptions();
		}

		[Fact]
		public void AWrongAnswerGoesStraightOnAndNoStaminaLeadsToTheRecoveryPopup()
		{
			// Two stamina are used in the save, leaving one, which starting the level spends, so
			// none is left when the level ends.
			var s = Open(save => { save.UseStamina(); save.UseStamina(); });
			StartLevel(s);
			for (int i = 1; i <= 3; i++)
			{
				var quiz = Current(s);
				Pick(s, false);
				// A wrong answer shows no result panel; the wait ends on either the next question
				// or, after the third, the summary dialog.
				Until(() => Current(s) != quiz || World.DialogShown());
				Assert.False(Panel(s, "_panelQuizResult").IsShown);
			}
			Assert.StartsWith("クイズ1の問題が終わりました！\n正解数は 0 / 3 問です。", World.DialogText());
			World.DialogYes();
			// A message follows the summary and has to be tapped through before the stamina popup
			// is shown.
			NextMessage(s);
			Assert.True(Panel(s, "_staminaRecoverContents").IsShown);
			Assert.Equal("スタミナがありません！", Text(s, "_txtStaminaRecoverTitle"));
			// In this save the item-use button is hidden, so only the way to the shop is left.
			Assert.False(Get<Button>(s, "_btnStaminaRecoverItemUse").gameObject.activeSelf);
			World.Tap(Get<Button>(s, "_btnStaminaRecoverItemToShop"));
			Until(() => SceneName.ActiveNow == SceneName.Shop);
			World.NoExceptions();
		}

		[Fact]
		public void FiftyFiftyLeavesTheRightAnswerAndOneOther()
		{
			var s = Open();
			StartLevel(s);
			Hint(s, QuizHintType.FiftyFifty);
			Until(() => Panel(s, "_panelQuizHint").IsShown);
			// The default save holds three 50:50 items, so one use leaves two.
			Assert.Equal(2, Held(Items.rowIds.FiftyFifty));
			// One second lets the two removed answers slide away before Shown measures their
			// positions.
			Player.Run(1f);
			var left = Shown(s);
			Assert.Equal(2, left.Count);
			Assert.Contains(left, a => a.SelectionID == Current(s)._Result);
			World.NoExceptions();
		}

		[Fact]
		public void TheTelephoneUsesOneItemPerQuestion()
		{
			var s = Open();
			StartLevel(s);
			var hint = Panel(s, "_panelQuizHint");
			Hint(s, QuizHintType.Telephone);
			Until(() => hint.IsShown);
			// The hint text begins with the current question's hint.
			Assert.StartsWith(Current(s)._Hint, Text(s, "_txtHintValue"));
			Assert.Equal(2, Held(Items.rowIds.Telephone));
			Press(hint, "btnClose");
			// Opening the hint again from the telephone button on the same question spends
			// nothing; the count of one at the end proves that only two were ever used.
			World.Tap(Get<Button>(s, "_btnTelephoneItem"));
			Assert.True(hint.IsShown);
			Press(hint, "btnClose");

			// A wrong answer moves straight on, and on the new question the telephone button is
			// hidden until the hint is asked for again.
			Pick(s, false);
			Answers(s);
			Assert.False(Get<Button>(s, "_btnTelephoneItem").gameObject.activeSelf);
			Hint(s, QuizHintType.Telephone);
			Until(() => hint.IsShown);
			Assert.Equal(1, Held(Items.rowIds.Telephone));
			World.NoExceptions();
		}

		[Fact]
		public void AHintWithoutItemsShowsTheEmptyPanelWithItsWayToTheShop()
		{
			// With every item removed, asking for a hint opens the empty panel instead of the hint
			// panel and leaves all four answers in place.
			var s = Open(save => save.Items.Clear());
			StartLevel(s);
			Hint(s, QuizHintType.FiftyFifty);
			var empty = Panel(s, "_panelQuizHintEmpty");
			Until(() => empty.IsShown);
			Assert.False(Panel(s, "_panelQuizHint").IsShown);
			Assert.Equal("50:50", Text(s, "_txtQuizHintItemTitle"));
			Assert.EndsWith("アイテムがありません！", Text(s, "_txtQuizHintItemAbout"));
			Assert.Equal(4, Shown(s).Count);
			World.Tap(empty.transform.Find("btnShop"));
			Until(() => SceneName.ActiveNow == SceneName.Shop);
			World.NoExceptions();
		}

		[Fact]
		public void StaminaIsRefilledByTheItemOrAMoviePlayedToTheEnd()
		{
			// One stamina is used and one recovery item added, so the popup offers the item with
			// one left.
			var s = Open(save => { save.UseStamina(); save.AddItem(100007.ID()); });
			var popup = Panel(s, "_staminaRecoverContents");
			World.Tap(Get<Text>(s, "_txtStamina"));
			Assert.Equal("スタミナの全回復\t残り\t1個", Text(s, "_txtStaminaRecoverCount"));
			World.Tap(Get<Button>(s, "_btnStaminaRecoverItemUse"));
			// The item refills stamina to the maximum and is consumed; tapping stamina again while
			// full gives a dialog rather than the popup.
			Assert.Equal(GameManager.MaxStamina, GameManager.SaveData.Stamina);
			Assert.Equal(0, Held(Items.rowIds.StaminaRecovery));
			World.DialogYes();
			World.Tap(Get<Text>(s, "_txtStamina"));
			Assert.Equal("スタミナは満タンです！", World.DialogText());
			World.DialogYes();

			GameManager.SaveData.UseStamina();
			// Without a network the movie button leaves stamina at 2 of 3; with one, the movie
			// plays to its end and a dialog follows the refill.
			Application.internetReachability = NetworkReachability.NotReachable;
			World.Tap(Get<Text>(s, "_txtStamina"));
			Press(popup, "btnMovie");
			Assert.Equal(2, GameManager.SaveData.Stamina);
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			World.Tap(Get<Text>(s, "_txtStamina"));
			World.Tap(popup.transform.Find("btnMovie"));
			Until(World.DialogShown);
			Assert.Equal(GameManager.MaxStamina, GameManager.SaveData.Stamina);
			World.NoExceptions();
		}

		[Fact]
		public void TheBackKeyClosesTheOpenPanelFirstThenAsksToGiveUp()
		{
			var s = Open();
			World.Tap(GameObject.Find("btnHelp"));
			var tabs = Get<List<Toggle>>(s, "_helpTabToggles");
			World.Tap(tabs[1]);
			// Choosing the second tab shows only its content and makes that toggle no longer
			// tappable.
			Assert.Equal(new[] { false, true }, Get<List<GameObject>>(s, "_helpContents").Select(c => c.activeSelf));
			Assert.False(tabs[1].interactable);
			// With the help panel open, the back key closes it and stays in the quiz scene.
			Back();
			Assert.False(Panel(s, "_panelQuizHelp").IsShown);
			Assert.Equal(SceneName.Quiz, SceneName.ActiveNow);

			StartLevel(s);
			Hint(s, QuizHintType.Telephone);
			Until(() => Panel(s, "_panelQuizHint").IsShown);
			// In a level the back key first closes the open hint panel without asking anything;
			// only a second press asks to give up.
			Back();
			Assert.False(Panel(s, "_panelQuizHint").IsShown || World.DialogShown());
			Back();
			Assert.Equal("クイズをあきらめますか？", World.DialogText());
			// No keeps playing; giving up through the surrender button and Yes returns to the
			// level list.
			World.Tap(Get<Button>(UIManager.LastDialog(), "btnNo"));
			Player.Run(1f);
			World.Tap(Get<Button>(s, "_btnSurrender"));
			World.DialogYes();
			Assert.True(Get<GameObject>(s, "_panelQuizList").activeSelf);
			World.NoExceptions();
		}

		/// <summary>A player past the tutorial opens the quiz from Home's quiz menu.</summary>
		static QuizScene Open(System.Action<BCSaveData> prepare = null)
		{
			// The quiet server is disposed as soon as the boot returns; only the boot is given its
			// URL.
			using (var server = World.QuietServer()) World.BootAfterTutorial(server.Url, prepare);
			return Reopen();
		}

		static QuizScene Reopen()
		{
			World.Tap(HomeMenu.FindHomeMemu(HomeMenu.Type.Quiz));
			Until(() => SceneName.ActiveNow == SceneName.Quiz);
			// One more step of play after the scene switch, before the QuizScene is looked up.
			Player.Step();
			return World.Find<QuizScene>();
		}

		static List<QuizSectionItem> Sections(QuizScene s)
		{
			// GetComponentsInChildren without includeInactive skips inactive objects, so only
			// active sections are counted.
			return Get<Transform>(s, "_quizSections").GetComponentsInChildren<QuizSectionItem>().ToList();
		}

		/// <summary>Taps the first level, says yes, and taps through the opening message.</summary>
		static void StartLevel(QuizScene s)
		{
			// Always the first level of the first section; Yes confirms the start, which spends a
			// stamina.
			World.Tap(Get<Button>(Get<List<QuizLevelItem>>(Sections(s)[0], "_quizLevelItems")[0], "_btnQuiz"));
			World.DialogYes();
			NextMessage(s);
			Answers(s);
		}

		static void NextMessage(QuizScene s)
		{
			var box = Get<MessageBox>(s, "_messageBoxQuiz");
			// The tap on the next arrow waits until the box's _onSkip flag is set.
			Until(() => Get<bool>(box, "_onSkip"));
			World.Tap(Get<Button>(box, "_btnNextArrow"));
		}

		/// <summary>The four answers once they have slid in and can be tapped.</summary>
		static QuizSelectionItem[] Answers(QuizScene s)
		{
			var parent = Get<Transform>(s, "_quizSelections");
			// Waits for exactly four enabled answer buttons, so after a 50:50 on the same question
			// this would time out and fail after ten seconds.
			Until(() => parent.GetComponentsInChildren<QuizSelectionItem>().Count(a => Get<Button>(a, "_btnSelection").enabled) == 4);
			return parent.GetComponentsInChildren<QuizSelectionItem>();
		}

		/// <summary>The answers not slid away.</summary>
		static List<QuizSelectionItem> Shown(QuizScene s)
		{
			// An answer counts as shown while its moving content sits at a local x below 1;
			// answers slid away have moved further right.
			return Get<Transform>(s, "_quizSelections").GetComponentsInChildren<QuizSelectionItem>().Where(a => Get<GameObject>(a, "_animateContents").transform.localPosition.x < 1).ToList();
		}

		static void Pick(QuizScene s, bool right)
		{
			var quiz = Current(s);
			// Takes the first answer whose being right matches the request and taps its moving
			// content, not its button.
			World.Tap(Get<GameObject>(Answers(s).First(a => (a.SelectionID == quiz._Result) == right), "_animateContents"));
		}

		/// <summary>Opens the hint items beside the question and taps one.</summary>
		static void Hint(QuizScene s, QuizHintType type)
		{
			World.Tap(Get<Button>(s, "_btnHintItem"));
			// 0.6 seconds let the hint items open; the list is indexed by the enum's value, so its
			// order has to follow QuizHintType.
			Player.Run(0.6f);
			World.Tap(Get<List<QuizHintItem>>(s, "_quizHintItems")[(int)type]);
		}

		/// <summary>
		/// Fails the test if the condition is still false after ten seconds of play.
		/// </summary>
		static void Until(System.Func<bool> condition) { Assert.True(Player.RunUntil(condition, 10f)); }
		static int Held(Items.rowIds item) { return Items.Instance.GetRow(item).HoldCount(); }

		/// <summary>Taps a panel's button and lets its animation finish.</summary>
		static void Press(Component panel, string button)
		{
			World.Tap(panel.transform.Find(button));
			Player.Run(1f);
		}

		static void Back()
		{
			Player.PressKey(KeyCode.Escape);
			Player.Run(1f);
		}

		static QuizRow Current(QuizScene s) { return Get<QuizRow>(s, "_selectedQuiz"); }
		static TweenAnimeObject Panel(QuizScene s, string name) { return Get<TweenAnimeObject>(s, name); }
		/// <summary>
		/// Works on any object with a Text member of that name: the scene, dialog rows or level
		/// items.
		/// </summary>
		static string Text(object o, string field) { return Get<Text>(o, field).text; }
	}
}
