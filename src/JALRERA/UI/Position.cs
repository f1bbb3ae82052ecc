namespace JALRERA.UI
{
	/// <summary>
	/// ピックアップの指の位置.
	/// </summary>
	public enum Position
	{
		Top,
		Bottom,
		Right,
	}
}
