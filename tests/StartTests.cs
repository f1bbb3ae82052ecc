/*
 * Boots the game three ways: a first launch with no save plays the prologue talk scene, reaches
 * Home with the first tutorial illustration and writes savedata.json; a second boot from that
 * folder goes straight Home without the talk engine logging; and a player past the tutorial
 * reaches Home with no dialog, banner 1 shown and a request for pr_app.json.
 */
using System.IO;
using UnityEngine;
using Xunit;
using JALRERA.Manager;
using JALRERA.TorveLix;

namespace Game.Tests
{
	public class StartTests
	{
		[Fact]
		public void FirstLaunchPlaysThePrologueThenHomeShowsTheFirstIllustration()
		{
			var folder = World.Boot();
			Assert.True(Player.RunUntil(() => SceneName.ActiveNow == SceneName.TorveLixTalk, 5f));
			var sound = World.Find<SoundManager>().GetComponents<AudioSource>()[0];
			Assert.Equal("home", sound.clip.name);
			Assert.True(Player.RunUntil(World.Typing(() => SceneName.ActiveNow == SceneName.Home && UIManager.IsShowTutorialIllust), 10f));

			Assert.Equal("TorveLix", GameManager.SaveData.Name);
			Assert.Equal(TutorialScene.Home, TutorialManager.CurrentScene);
			// During the tutorial banner 0 stays hidden.
			Assert.False(World.Find<AdfurikunUtility>().IsBannerShown(0));
			Assert.Equal("Home_1", World.Get<UnityEngine.UI.Image>(World.Find<UIManager>(), "_imageTutorial").sprite.name);
			Assert.True(File.Exists(Path.Combine(folder, "savedata.json")));
			World.NoExceptions();
		}

		[Fact]
		public void AReturningPlayerGoesStraightHome()
		{
			var folder = World.BootToHome();
			Player.Quit();

			World.Boot(folder);
			Assert.True(Player.RunUntil(() => SceneName.ActiveNow == SceneName.Home, 5f));
			Assert.DoesNotContain(Player.Logs, line => line.StartsWith("AdvEngine"));
			Assert.Equal("TorveLix", GameManager.SaveData.Name);
			Assert.Equal(TutorialScene.Home, TutorialManager.CurrentScene);
			World.NoExceptions();
		}

		[Fact]
		public void APlayerPastTheTutorialStartsHomeQuietly()
		{
			using (var server = World.QuietServer())
			{
				World.BootAfterTutorial(server.Url);
				Assert.False(World.DialogShown());
				Assert.True(World.Find<AdfurikunUtility>().IsBannerShown(1));
				Assert.Contains("/json/pr_app.json", server.Requests);
				World.NoExceptions();
			}
		}
	}
}
