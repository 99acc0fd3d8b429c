/// <summary>
/// 課金ＣＰ商品情報
/// </summary>
public class CpProductData
{
	public string product_id;					//アイテムＩＤ
	public string item_name;					//アイテム名
	public int price;							//値段
	/// <summary>
	/// Paid and free CP are granted separately, for example 100 paid and 10 free.
	/// </summary>
	public int add_cp_buy;						//購入ＣＰ
	public int add_cp_free;						//フリＣＰ
	public int[] event_type_list;				//対象イベントリスト
	public int group_id;						//グループＩＤ
}
