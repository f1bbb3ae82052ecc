/*
 * Checks the Google2u data tables: row lookup by enum id, by exact name and by numeric position,
 * and how row constructors parse string cells. Each test first calls Player.Reset so that
 * Player.Logs can be compared exactly. A failed lookup or conversion is expected to give null or
 * zero and log one error line, while the rest of the work carries on.
 */
using UnityEngine;
using Xunit;
using Google2u;

namespace Game.Tests
{
	public class DataTableTests
	{
		[Fact]
		public void ATableRowIsFoundByIdAndByName()
		{
			Player.Reset();
			// Lookup by enum id and lookup by name return the very same row object.
			var ticket = Items.Instance.GetRow(Items.rowIds.WalkingTicket);
			Assert.Equal(100008, ticket._ItemID);
			Assert.Same(ticket, Items.Instance.GetRow("WalkingTicket"));
			Assert.Equal("駆け出しメイド", Levels.Instance.GetRow("ID_3")._Title);
			Assert.Empty(Player.Logs);
		}

		[Fact]
		public void AnUnknownRowNameGivesNullAndIsLogged()
		{
			Player.Reset();
			// Name lookup is case-sensitive, so walkingTicket does not find WalkingTicket. A null
			// name also returns null and is logged like the rest.
			Assert.Null(Items.Instance.GetRow("walkingTicket"));
			Assert.Null(Friends.Instance.GetGenRow("ID_99"));
			Assert.Null(Levels.Instance.GetRow(null));
			// A number is taken as a position: "2" is the third row, "10" is past the last.
			Assert.Equal(3, Levels.Instance.GetRow("2")._LevelID);
			Assert.Null(Levels.Instance.GetRow("10"));
			Assert.Equal(new[] {
				"Error: walkingTicket is not a member of the rowIds enumeration.",
				"Error: ID_99 is not a member of the rowIds enumeration.",
				"Error:  is not a member of the rowIds enumeration.",
				"Error: 10 is not a member of the rowIds enumeration.",
			}, Player.Logs);
		}

		[Fact]
		public void ABadCellIsReadAsZeroAndLoggedWhileTheRestOfTheRowLoads()
		{
			Player.Reset();
			// Cells are trimmed and may carry thousands separators: " 1,200 " gives 1200 and "
			// product " gives product. The x id and the yes bool fail, fall back to 0 and false,
			// and are logged.
			var dia = new DiasRow("ID_9", "x", " 1,200 ", "-3", "120", " product ", "yes", "");
			Assert.Equal(0, dia._DiaID);
			Assert.Equal(1200, dia._Count);
			Assert.Equal(-3, dia._FreeCount);
			Assert.Equal("product", dia._Identifier);
			Assert.False(dia._Special);
			Assert.True(new DiasRow("ID_9", "1", "1", "0", "1", "", " TRUE ", "")._Special);

			// List entries are parsed one by one. In 1,x,,3 the x becomes 0 and is logged, while
			// the empty entry is dropped silently, giving 1, 0, 3.
			var section = new QuizSectionsRow("ID_9", "4", "12", "1,x,,3", "FiftyFifty", "one");
			Assert.Equal(new[] { 1, 0, 3 }, section._QuizLevels);
			Assert.Equal(0, section._Reward_Count);
			Assert.Equal(12, section._ReleaseStars);
			Assert.Equal(new[] {
				"Error: Failed To Convert _DiaID string: x to int",
				"Error: Failed To Convert _Special string: yes to bool",
				"Error: Failed To Convert _QuizLevels string: x to int",
				"Error: Failed To Convert _Reward_Count string: one to int",
			}, Player.Logs);
		}
	}
}
