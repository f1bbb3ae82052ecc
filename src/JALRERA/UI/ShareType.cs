namespace JALRERA.UI
{
	/// <summary>
	/// シェア先.
	/// </summary>
	public enum ShareType
	{
		Twitter,
		Facebook,
		LINE,
	}
}
