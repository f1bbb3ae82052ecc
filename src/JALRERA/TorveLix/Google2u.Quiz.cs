using Google2u;
using UnityEngine;
using JALRERA.Manager;
using JALRERA.Utility;

namespace JALRERA.TorveLix
{
	public static partial class Google2uExtends
	{
		/// <summary>
		/// 指定の選択肢のテキストを取得する.
		/// </summary>
		/// <returns>The text.</returns>
		/// <param name="row">Row.</param>
		/// <param name="selection">Selection.</param>
		public static string SelectionText(this QuizRow row, int selection)
		{
			switch(selection)
			{
				case 1: return row._Answer1;
				case 2: return row._Answer2;
				case 3: return row._Answer3;
				case 4: return row._Answer4;
			}

			return string.Empty;
		}

		/// <summary>
		/// 回答する.
		/// </summary>
		/// <param name="row">Row.</param>
		/// <param name="selection">Selection.</param>
		public static bool Answer(this QuizRow row, int selection)
		{
			// Every pick is recorded, right or wrong, so earlier choices stay marked.
			if(GameManager.SaveData.QuizResults.ContainsKey(row._QuizID.ID()))
			{
				GameManager.SaveData.QuizResults[row._QuizID.ID()].Answer(selection);
			}
			else
			{
				GameManager.SaveData.QuizResults.Add(row._QuizID.ID(), QuizResultData.Data(selection));
			}
			
			// True only for the correct choice; the pick is stored either way.
			return (selection == row._Result);
		}

		/// <summary>
		/// 指定の選択肢が回答済みかどうか.
		/// </summary>
		/// <returns><c>true</c>, if answered was ised, <c>false</c> otherwise.</returns>
		/// <param name="row">Row.</param>
		/// <param name="selection">Selection.</param>
		public static bool IsAnswered(this QuizRow row, int selection)
		{
			if(GameManager.SaveData.QuizResults.ContainsKey(row._QuizID.ID()))
			{
				return GameManager.SaveData.QuizResults[row._QuizID.ID()].IsAnswered(selection);
			}
			
			return false;
		}

		/// <summary>
		/// 問題をクリアしたかどうか.
		/// </summary>
		/// <returns><c>true</c>, if cleared was ised, <c>false</c> otherwise.</returns>
		/// <param name="row">Row.</param>
		public static bool IsCleared(this QuizRow row)
		{
			if(GameManager.SaveData.QuizResults.ContainsKey(row._QuizID.ID()))
			{
				// Cleared means the correct choice is among those picked.
				return GameManager.SaveData.QuizResults[row._QuizID.ID()].IsAnswered(row._Result);
			}
			
			return false;
		}
	}
}
