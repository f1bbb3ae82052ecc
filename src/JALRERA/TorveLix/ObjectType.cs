namespace JALRERA.TorveLix
{
	/// <summary>
	/// ホームの配置場所の状態.
	/// </summary>
	public enum ObjectType
	{
		Empty,
		Dust,
		Works,
	}
}
