namespace JALRERA.TorveLix
{
	/// <summary>
	/// クイズのヒント (item order).
	/// </summary>
	public enum QuizHintType
	{
		FiftyFifty,
		Telephone,
		Audience,
		Shop,
	}
}
