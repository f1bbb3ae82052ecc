namespace JALRERA.TorveLix
{
	/// <summary>
	/// ショップのリストの種類 (tab order).
	/// </summary>
	public enum ShopItemType
	{
		Item,
		Dia,
	}
}
