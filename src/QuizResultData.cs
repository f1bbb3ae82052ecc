using UnityEngine;

/// <summary>
/// Records which of four quiz choices were picked; choices outside 1 to 4 are ignored.
/// </summary>
public class QuizResultData 
{
	/// <summary>
	/// 問題１を回答済み.
	/// </summary>
	public bool Answered_1;

	/// <summary>
	/// 問題２を回答済み.
	/// </summary>
	public bool Answered_2;

	/// <summary>
	/// 問題３を回答済み.
	/// </summary>
	public bool Answered_3;

	/// <summary>
	/// 問題４を回答済み.
	/// </summary>
	public bool Answered_4;

	/// <summary>
	/// 指定の問題を回答済みとして、データを作成する.
	/// </summary>
	/// <returns>The data.</returns>
	/// <param name="selection">Selection.</param>
	public static QuizResultData Data(int selection)
	{
		// Builds a record with only the given choice marked, used when a quiz has no entry yet.
		var data = new QuizResultData();

		switch(selection)
		{
			case 1: data.Answered_1 = true; break;
			case 2: data.Answered_2 = true; break;
			case 3: data.Answered_3 = true; break;
			case 4: data.Answered_4 = true; break;
		}

		return data;
	}

	/// <summary>
	/// 指定の問題を回答済みにする.
	/// </summary>
	/// <param name="selection">Selection.</param>
	public void Answer(int selection)
	{
		switch(selection)
		{
			case 1: Answered_1 = true; break;
			case 2: Answered_2 = true; break;
			case 3: Answered_3 = true; break;
			case 4: Answered_4 = true; break;
		}
	}

	/// <summary>
	/// 指定の問題を回答済みかどうか.
	/// </summary>
	/// <returns><c>true</c>, if answered was ised, <c>false</c> otherwise.</returns>
	/// <param name="selection">Selection.</param>
	public bool IsAnswered(int selection)
	{
		switch(selection)
		{
			case 1: return Answered_1;
			case 2: return Answered_2;
			case 3: return Answered_3;
			case 4: return Answered_4;
		}

		// Any selection outside 1 to 4 reads as unanswered.
		return false;
	}
}
