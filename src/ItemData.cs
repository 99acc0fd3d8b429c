/// <summary>
/// アイテムデータ
/// </summary>
public class ItemData
{
	public int item_id;							//アイテムＩＤ
	public int num;								//所持数
	public string name;							//アイテム名
	public string text;							//テキスト情報
	/// <summary>
	/// Documented as the purchasable flag, as in ItemBase.is_use.
	/// </summary>
	public int is_use;							//購入可能フラグ
}
