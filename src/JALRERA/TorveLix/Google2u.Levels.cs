using Google2u;
using JALRERA.Manager;

namespace JALRERA.TorveLix
{
	public static partial class Google2uExtends
	{
		/// <summary>
		/// レベルの列情報を取得する.
		/// </summary>
		/// <returns>The levels row.</returns>
		/// <param name="level">Level.</param>
		public static LevelsRow CurrentLevelsRow(this Levels level)
		{
			// Returns null when no row matches the current player level.
			return level.Rows.Find(row => { return row._LevelID == GameManager.SaveData.Level; });
		}
	}
}
