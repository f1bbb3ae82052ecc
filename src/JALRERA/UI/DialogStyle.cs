namespace JALRERA.UI
{
	/// <summary>
	/// ダイアログの種類.
	/// </summary>
	public enum DialogStyle
	{
		YesNo,
		OK,
		Progress,
		Share,
		Events,
		MessageOnly,
	}
}
