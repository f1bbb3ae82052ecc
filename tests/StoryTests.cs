/*
 * Drives the Story list and the talk scene through the running game, with each test started
 * against a quiet server, except the two that call World.Boot directly. OpenStory boots a player
 * past the tutorial at a chosen scenario level and opens the list from Home. Cells, Open, Talk and
 * Menu read private fields by name through Get. Play then drives one episode to its end menu, and
 * the tests check which cells open, the menu's replay, previous and next buttons, name input, and
 * loading without managers.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using JALRERA.Manager;
using JALRERA.TorveLix;
using static Example.Build;

namespace Game.Tests
{
	public class StoryTests
	{
		/// <summary>A finished player at the story level, with the Story list opened from Home.</summary>
		static StoryScene OpenStory(string serverUrl, int level)
		{
			// The point is taken from the ScenarioLevels row for the level, so the saved level and
			// point agree; level 5 reads Rows[4].
			World.BootAfterTutorial(serverUrl, s => { s.ScenarioLevel = level; s.ScenarioPoint = Google2u.ScenarioLevels.Instance.Rows[level - 1]._Point; });
			World.Tap(HomeMenu.FindHomeMemu(HomeMenu.Type.Story));
			Assert.True(Player.RunUntil(() => SceneName.ActiveNow == "Story", 5f));
			return World.Find<StoryScene>();
		}

		/// <summary>The cells by their button: prologue, the numbered list, epilogue.</summary>
		static List<StoryItemCell> Cells(StoryScene scene)
		{
			// Only the numbered cells sit under _rectContentsParent, so prologue and epilogue are
			// added around them to make index i the cell whose number text is i, as cells[3]
			// showing "3" confirms.
			var list = Get<RectTransform>(scene, "_rectContentsParent").GetComponentsInChildren<StoryItemCell>().ToList();
			list.Insert(0, Get<StoryItemCell>(scene, "_prologueItemCell"));
			list.Add(Get<StoryItemCell>(scene, "_epilogueItemCell"));
			return list;
		}

		static bool Open(StoryItemCell cell) { return Get<Button>(cell, "_btnStory").interactable; }

		static TorveLixTalkScene Talk()
		{
			// Searches only the root objects of the talk scene for the component; First throws if
			// the scene holds none.
			return SceneManager.GetSceneByName(SceneName.TorveLixTalk).GetRootGameObjects().Select(g => g.GetComponent<TorveLixTalkScene>()).First(v => v != null);
		}

		/// <summary>
		/// The tests use index 0 as previous, 1 as replay and 2 as next.
		/// </summary>
		static List<GameObject> Menu() { return Get<List<GameObject>>(Talk(), "_menuContens"); }

		/// <summary>The menu is up and the scene's transition has finished.</summary>
		static bool MenuShown() { return SceneName.ActiveNow == SceneName.TorveLixTalk && Get<GameObject>(Talk(), "_menu").activeSelf && UIManager.EventSystemEnable; }

		/// <summary>Chooses the cell, says yes, and waits for the menu after its scenario.</summary>
		static void Play(StoryItemCell cell)
		{
			// Tapping the cell only opens a confirmation dialog; the scenario starts after
			// DialogYes.
			World.Tap(Get<Button>(cell, "_btnStory"));
			Assert.True(World.DialogShown());
			World.DialogYes();
			Assert.True(Player.RunUntil(MenuShown, 10f));
		}

		[Fact]
		public void TheListOffersTheEpisodesReachedAndPlaysTheChosenOne()
		{
			using (var server = World.QuietServer())
			{
				var cells = Cells(OpenStory(server.Url, 5));
				// At level 5 the numbered list still holds 20 cells, plus prologue and epilogue,
				// which gives 22.
				Assert.Equal(22, cells.Count);
				Assert.Equal("3", Get<Text>(cells[3], "_txtNo").text);
				Assert.Equal("EP3", Get<Text>(cells[3], "_txtTitle").text);

				World.Tap(Get<Button>(cells[3], "_btnStory"));
				Assert.Equal("エピソード3を再生しますか？", World.DialogText());
				World.DialogYes();
				Assert.True(Player.RunUntil(MenuShown, 10f));
				Assert.Equal("EP3", World.Find<Utage.AdvEngine>().StartedLabel);
				World.NoExceptions();
			}
		}

		[Theory]
		[InlineData(20)]
		[InlineData(21)]
		public void EpisodesUpToTheLevelCanBeChosenAndTheEpilogueAtTheLast(int level)
		{
			using (var server = World.QuietServer())
			{
				var cells = Cells(OpenStory(server.Url, level));
				for (int id = 1; id <= 22; id++)
					Assert.Equal(id <= level || level == 21, Open(cells[id - 1]));
				World.NoExceptions();
			}
		}

		[Fact]
		public void TheMenuReplaysMovesOnAndGoesHome()
		{
			using (var server = World.QuietServer())
			{
				// cells[2] is the cell numbered 2, so the started label is EP2.
				Play(Cells(OpenStory(server.Url, 5))[2]);
				var engine = World.Find<Utage.AdvEngine>();
				Assert.Equal("EP2", engine.StartedLabel);

				// Traced: replay from EP2 gives EP2, previous gives EP1, and next from EP1 gives
				// EP2 again; each step waits for the menu before reading the label.
				foreach (var (button, label) in new[] { (1, "EP2"), (0, "EP1"), (2, "EP2") })
				{
					World.Tap(Menu()[button]);
					Assert.True(Player.RunUntil(MenuShown, 5f));
					Assert.Equal(label, engine.StartedLabel);
				}

				World.Tap(Get<GameObject>(Talk(), "_menu").transform.Find("btnClose"));
				Assert.True(Player.RunUntil(() => SceneName.ActiveNow == SceneName.Home, 10f));
				World.NoExceptions();
			}
		}

		[Theory]
		[InlineData(1, false, true)]
		[InlineData(3, true, true)]
		[InlineData(5, true, false)]
		public void PreviousIsHiddenAtTheFirstAndNextAtThePlayersEpisode(int id, bool previous, bool next)
		{
			using (var server = World.QuietServer())
			{
				// Play takes cells[id - 1], so id 1 plays the first cell and id 5 plays cells[4].
				Play(Cells(OpenStory(server.Url, 5))[id - 1]);
				Assert.Equal(new[] { previous, true, next }, Menu().Select(m => m.activeSelf).ToArray());
			}
		}

		[Fact]
		public void ThePrologueWaitsForTheNameTypedThenSetsItAndGoesHome()
		{
			World.Boot();
			// Waits until the name field's parent is visible, then runs two more seconds to check
			// that the talk scene stays active while no name is typed.
			Assert.True(Player.RunUntil(() => World.Find<UtageInputField>()?.ParentObject.activeSelf == true, 10f));
			Player.Run(2f);
			Assert.Equal(SceneName.TorveLixTalk, SceneName.ActiveNow);

			Assert.True(Player.Type("Mika"));
			Assert.Equal("Mika", World.Find<Utage.AdvEngine>().Param.GetParameter("player_name"));
			Assert.False(World.Find<UtageInputField>().ParentObject.activeSelf);
			Assert.True(Player.RunUntil(() => SceneName.ActiveNow == SceneName.Home, 10f));
			World.NoExceptions();
		}

		[Fact]
		public void TheNameInputHoldsAnEpisodeUntilExitOrFastForwardAndOtherCommandsAreLogged()
		{
			using (var server = World.QuietServer())
			{
				Play(Cells(OpenStory(server.Url, 5))[2]);
				var engine = World.Find<Utage.AdvEngine>();
				var input = World.Find<UtageInputField>();
				// A Shake command aimed at the input field is not handled: the episode still
				// reaches its menu and only logs an unknown message.
				engine.DeclarePage("EP2", "Shake", "UtageInputField");
				World.Tap(Menu()[1]);
				Assert.True(Player.RunUntil(MenuShown, 5f));
				Assert.Contains("Unknown Message:Shake", Player.Logs);

				// An InputField command holds the episode, so a second later the menu is still
				// absent until the escape button is tapped.
				engine.DeclarePage("EP2", "InputField", "UtageInputField");
				World.Tap(Menu()[1]);
				Player.Run(1f);
				Assert.False(MenuShown());
				World.Tap(Get<Button>(Talk(), "_btnEscape"));
				Assert.True(Player.RunUntil(MenuShown, 5f));

				World.Tap(Menu()[1]);
				Assert.True(input.ParentObject.activeSelf);
				// Fast-forward also releases the held input and hides the field.
				engine.IsFastForward = true;
				Assert.True(Player.RunUntil(MenuShown, 5f));
				Assert.False(input.ParentObject.activeSelf);
				World.NoExceptions();
			}
		}

		[Fact]
		public void OpenedWithoutTheManagersItLoadsThemFirst()
		{
			World.Boot();
			// The builder swaps itself back to the normal Boot before loading the talk scene, so
			// this detour happens once and every later DontDestroyOnLoad load builds the managers
			// as usual.
			Example.Scenes.Builders[SceneName.DontDestroyOnLoad] = () =>
			{
				Example.Scenes.Builders[SceneName.DontDestroyOnLoad] = Example.Scenes.Boot;
				SceneManager.LoadScene(SceneName.TorveLixTalk);
			};
			Assert.True(Player.RunUntil(() => World.Find<SystemManager>() != null, 5f));
			Assert.True(Player.RunUntil(World.Typing(() => SceneName.ActiveNow == SceneName.Home), 15f));
			World.NoExceptions();
		}
	}
}
