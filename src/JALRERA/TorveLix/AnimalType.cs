namespace JALRERA.TorveLix
{
	/// <summary>
	/// 友達の種類 (タブの順).
	/// </summary>
	public enum AnimalType
	{
		Cats,
		Dogs,
		Smalls,
	}
}
