namespace JALRERA.Manager
{
	/// <summary>
	/// チュートリアルの段階. TutorialManager counts on the numbers: 7 is GameCompleted and 9
	/// Completed.
	/// </summary>
	public enum TutorialScene
	{
		Initialize,
		Home,
		Quiz,
		Work,
		Maris,
		Shop,
		Ticket,
		GameCompleted,
		LoginBonus,
		Completed,
	}
}
