/*
 * Round-trips one save through the file system: it points persistentDataPath at a new empty
 * folder, loads to get a default save, changes many parts, saves, then loads again and checks each
 * part on the new object. GameManager.SaveData is cleared before each SaveDataLoading, and the
 * NotSame check shows the second load built a fresh object from the file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;
using JALRERA.Manager;
using JALRERA.TorveLix;

namespace Game.Tests
{
	public class SaveDataTests
	{
		[Fact]
		public void ProgressIsSavedAndReadBackThroughSaveDataLoading()
		{
			Player.Reset();
			// A Guid in "N" form gives a folder no earlier run used, so no save file exists yet.
			Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
			GameManager.SaveData = null;
			GameManager.SaveDataLoading();
			var save = GameManager.SaveData;
			Assert.False(GameManager.IsSaveDataExist);
			Assert.False(save.IsRegister());
			Assert.Equal(1, save.Level);
			Assert.Equal(1, save.ScenarioLevel);
			Assert.Equal(GameManager.MaxStamina, save.Stamina);
			// A default save starts with three of ID_1.
			Assert.Equal(3, save.CountItem("ID_1"));

			var when = new DateTime(2026, 5, 4, 3, 2, 1, 987);
			save.ChangeName("Maid");
			save.LevelUp(4);
			save.AddDia(12);
			save.AddItem("ID_100005", 2);
			save.AddWork("ID_3");
			save.AddFriend("ID_7");
			save.SetObjectArea("2", "ID_5");
			// The answer is recorded through a QuizRow made on the spot; its first argument, ID_1,
			// is the key read back from QuizResults.
			new Google2u.QuizRow("ID_1", "1", "1", "q", "a", "b", "c", "d", "h", "2", "x").Answer(2);
			save.LastShareReward = when;
			save.Save();
			Assert.True(GameManager.IsSaveDataExist);

			GameManager.SaveData = null;
			GameManager.SaveDataLoading();
			var read = GameManager.SaveData;
			Assert.NotSame(save, read);
			Assert.True(read.IsRegister());
			Assert.Equal("Maid", read.Name);
			Assert.Equal(4, read.Level);
			Assert.Equal(12, read.Dia);
			Assert.Equal(2, read.CountItem("ID_100005"));
			Assert.True(read.IsNewWork("ID_3"));
			Assert.True(read.IsNewFriend("ID_7"));
			Assert.Equal(new Dictionary<string, string> { { "2", "ID_5" } }, read.ObjectAreas);
			Assert.True(read.QuizResults["ID_1"].IsAnswered(2));
			// Times are compared within a second, so sub-second precision need not survive the
			// file.
			Assert.Equal(when, read.LastShareReward, TimeSpan.FromSeconds(1));
			// With stamina full, the recovery time reads back as DateTime.MaxValue.
			Assert.Equal(DateTime.MaxValue, read.StaminaRecovery, TimeSpan.FromSeconds(1));

			read.Reset();
			Assert.False(read.IsRegister());
		}
	}
}
