/// <summary>
/// ショップデータ
/// </summary>
public class ShopItemData {
	public string title;
	public int shopitem_id;
	public int shopitem_effect;
	public string image_icon;
	public int limit;
	public string text;
	public int use_item_type;
	public int price;
	/// <summary>
	/// item_list holds ShopItemInfo entries, each with its own id, name, num and type.
	/// </summary>
	public ShopItemInfo[] item_list;
	public int bought_num;
	/// <summary>
	/// is_new is an sbyte flag, as in QuestData.is_new, not an int.
	/// </summary>
	public sbyte is_new;
	public long end;

	/*
	 * ショップアイテム情報
	 */
}

/// <summary>
/// ショップに並んでいるアイテムの情報
/// </summary>
public class ShopItemInfo {
	public int id;
	public string name;
	public int num;
	public int type;
}
