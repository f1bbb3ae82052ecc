/*
 * Tutorial stages in order; each member takes its number from its position, 0 through 9.
 */
namespace JALRERA.Manager
{
	/// <summary>
	/// チュートリアルの段階. TutorialManagerが番号を使うので順番を変えない.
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
