using System;
using Google2u;
using UnityEngine;
using JALRERA.Manager;
using JALRERA.Utility;

namespace JALRERA.TorveLix
{
	public static partial class Google2uExtends
	{
		/// <summary>
		/// 作品行データを取得する.
		/// </summary>
		/// <returns>The works row.</returns>
		/// <param name="works">Works.</param>
		public static WorksRow GetWorksRow(this Works works)
		{
			// Only works unlocked at or below the player's level can be drawn.
			var rankedRows = works.Rows.FindAll(row => { return row._LevelID <= GameManager.SaveData.Level; });
			
			// Range with ints excludes the top value, so this gives 1 to 100. Rank odds: 1 35%, 2
			// 25%, 3 20%, 4 15%, 5 5%.
			int lotteryCount = UnityEngine.Random.Range(1, 101);
			int rank = 1;
			
			if(lotteryCount <= 35)
			{
				rank = 1;
			}
			else if(lotteryCount <= 60)
			{
				rank = 2;
			}
			else if(lotteryCount <= 80)
			{
				rank = 3;
			}
			else if(lotteryCount <= 95)
			{
				rank = 4;
			}
			else if(lotteryCount <= 100)
			{
				rank = 5;
			}

			// The rank is picked before filtering, so a rank with no unlocked rows leaves an empty
			// list for RandomGet.
			return rankedRows.FindAll(row => { return row._Rank == rank; }).RandomGet();
		}

		/// <summary>
		/// 作品スプライトを読み込む.
		/// </summary>
		/// <returns>The sprite.</returns>
		/// <param name="row">Row.</param>
		public static Sprite LoadSprite(this WorksRow row)
		{
			return AssetsManager.LoadingAsset<Sprite>("sprites/works", row._WorkID.ID());
		}

		/// <summary>
		/// 作品スプライトをコールバック付きで読み込む.
		/// </summary>
		/// <param name="row">Row.</param>
		/// <param name="onCompletion">On completion.</param>
		public static void LoadSprite(this WorksRow row, Action<Sprite> onCompletion)
		{
			AssetsManager.LoadingAsset<Sprite>("sprites/works", row._WorkID.ID(), onCompletion);
		}

		/// <summary>
		/// 現在のレベルと、タップポイントにあった列データを取得する.
		/// </summary>
		/// <returns>The points.</returns>
		/// <param name="row">Row.</param>
		public static WorkPointsRow CurrentPointData(this WorksRow row)
		{
			// Point data is capped at level 10; higher levels use the level 10 rows.
			var level = (GameManager.SaveData.Level < 10) ? GameManager.SaveData.Level : 10;
			
			return WorkPoints.Instance.Rows.Find(points => { return points._WorkID == row._WorkID && points._LevelID == level; });
		}

		/// <summary>
		/// タップする回数を取得する.
		/// </summary>
		/// <returns>The count.</returns>
		/// <param name="row">Row.</param>
		public static int TapCount(this WorksRow row)
		{
			return row.CurrentPointData()._TapCount;
		}

		/// <summary>
		/// ポイントを取得する.
		/// </summary>
		/// <returns>The point.</returns>
		/// <param name="row">Row.</param>
		public static int ScenarioPoint(this WorksRow row)
		{
			return row.CurrentPointData()._Point;
		}

		/// <summary>
		/// ポイントを追加する.
		/// </summary>
		/// <param name="row">Row.</param>
		public static void AddScenarioPoint(this WorksRow row)
		{
			GameManager.SaveData.AddScenarioPoint(row.ScenarioPoint());
			// The scenario level is recomputed from the new point total after adding.
			GameManager.SaveData.ScenarioLevelUp(ScenarioLevels.Instance.CurrentScenarioLevelsRow()._ScenariolID);
		}

		/// <summary>
		/// 作品が完成済みかどうか.
		/// </summary>
		/// <param name="row">Row.</param>
		public static bool IsComplete(this WorksRow row)
		{
			return GameManager.SaveData.CompleteWorks.ContainsKey(row._WorkID.ID());
		}

		/// <summary>
		/// 完成させる.
		/// </summary>
		public static void Complete(this WorksRow row)
		{
			if(!row.IsComplete())
			{
				GameManager.SaveData.AddWork(row._WorkID.ID());
			}
		}

		/// <summary>
		/// 未読かどうか.
		/// </summary>
		/// <returns><c>true</c>, if new was ised, <c>false</c> otherwise.</returns>
		/// <param name="row">Row.</param>
		public static bool IsNew(this WorksRow row)
		{
			return GameManager.SaveData.IsNewWork(row._WorkID.ID());
		}

		/// <summary>
		/// 読んだと登録する.
		/// </summary>
		public static void Show(this WorksRow row)
		{
			GameManager.SaveData.ShowWork(row._WorkID.ID());
		}
	}
}
