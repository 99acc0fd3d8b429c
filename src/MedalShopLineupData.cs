/// <summary>
/// メダルショップラインナップデータ
/// </summary>
public class MedalShopLineupData
{
	public string title;
	public int medal_shop_id;					//メダルショップID
	public int pvp_rank;						//RankData参照
	public int tab_type;

	public string sales_msg;					//売値のメッセージ
	public int price;							//メダル売値

	public PrizeData[] prize_list;				//報酬の配列
	/// <summary>
	/// The number of exchanges left for this lineup entry.
	/// </summary>
	public int remain_count;					//アイテムが交換できる残り回数
}
