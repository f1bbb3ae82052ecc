/*
 * Extension methods that find the current scenario level from the saved scenario points and turn a
 * row's label into display text.
 */
using System;
using System.Linq;
using Google2u;
using JALRERA.Manager;

namespace JALRERA.TorveLix
{
	public static partial class Google2uExtends
	{
		/// <summary>
		/// シナリオレベルの行を取得する.
		/// </summary>
		/// <returns>The scenario levels row.</returns>
		/// <param name="levels">Levels.</param>
		public static ScenarioLevelsRow CurrentScenarioLevelsRow(this ScenarioLevels levels)
		{
			// Keeps only enabled rows, then Last takes the final one in table order whose point
			// threshold the saved points reach; Last throws if no row qualifies.
			return ScenarioLevels.Instance.Rows.FindAll(
				delegate(ScenarioLevelsRow row) 
				{
					return row._Enable;
				}
			).Last(row => { return row._Point <= GameManager.SaveData.ScenarioPoint; });
		}

		/// <summary>
		/// シナリオレベルの表示名.
		/// </summary>
		/// <returns>The label.</returns>
		/// <param name="row">Row.</param>
		public static string Label(this ScenarioLevelsRow row)
		{
			if(row._Label.StartsWith("Epilogue"))
			{
				return "エピローグ";
			}
			else if(row._Label.StartsWith("Prologue1"))
			{
				return "プロローグ";
			}
			else if(row._Label.StartsWith("EP"))
			{
				return row._Label.Replace("EP", "エピソード");
			}

			// A label matching none of the prefixes gives an empty display name.
			return string.Empty;
		}
	}
}
