namespace JALRERA.TorveLix
{
	/// <summary>
	/// ショップのリストの種類 (タブの順).
	/// </summary>
	public enum ShopItemType
	{
		Item,
		Dia,
	}
}
