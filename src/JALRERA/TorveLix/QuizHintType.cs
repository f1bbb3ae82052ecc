namespace JALRERA.TorveLix
{
	/// <summary>
	/// クイズのヒント (アイテムの順).
	/// </summary>
	public enum QuizHintType
	{
		FiftyFifty,
		Telephone,
		Audience,
		Shop,
	}
}
