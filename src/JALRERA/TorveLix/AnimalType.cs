namespace JALRERA.TorveLix
{
	/// <summary>
	/// 友達の種類 (tab order).
	/// </summary>
	public enum AnimalType
	{
		Cats,
		Dogs,
		Smalls,
	}
}
