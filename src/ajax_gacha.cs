/// <summary>
/// ガチャラインナップデータ
/// </summary>
public class GachaLineup
{
	public int id;
	public string name;
	public int rarity;
}

/// <summary>
/// ガチャパックデータ
/// </summary>
public class GachaPack {
	public int id;
	public int group_gacha_id;
	public string name;
	public string image;
	public string message;
	public string term_message;
	public int message_top_id;
	public int message_bottom_id;
	/// <summary>
	/// g1_* and g2_* describe two separate draw options, each with its own type, ticket, point
	/// cost, count and button label.
	/// </summary>
	public int g1_type;
	public string g1_ticket_name;
	public int g1_point_base;
	public int g1_point;
	public int g1_multi_num;
	public string g1_button_name;
	public int g1_ticket_id;

	public int g2_type;
	public string g2_ticket_name;
	public int g2_point_base;
	public int g2_point;
	public int g2_multi_num;
	public string g2_button_name;
	public int g2_ticket_id;

	public int status;
	public int ticket_num;
	public int is_ticket_only;
	public int is_view_lineup;
	public int gacha_type;
	/// <summary>
	/// The three rates are floats, one per rarity tier.
	/// </summary>
	public float rate_r;							// ガチャ排出率(レア)
	public float rate_sr;						// ガチャ排出率(スーパーレア)
	public float rate_ssr;						// ガチャ排出率(スーパースペシャルレア)
	/// <summary>
	/// The lineup shown when is_view_lineup allows it.
	/// </summary>
	public GachaLineup[] lineup_list;			// ガチャラインナップ
}

/// <summary>
/// ガチャ排出物データ
/// </summary>
public class GachaPrize
{
	public int type;							//報酬タイプ
	public int base_id;							//ベースＩＤ
	public int is_new;							//is_new
	/// <summary>
	/// The success story unlocked by this prize, if any.
	/// </summary>
	public CaltavanStoryData caltavan_story;		//サクセスストーリー情報
}

/// <summary>
/// ガチャバトル結果データ
/// </summary>
public class BattleGachaResult
{
	/// <summary>
	/// Only 0 and 1 are defined.
	/// </summary>
	public int is_win;							//バトルの勝敗	0:負け 1:勝ち
	public int chara_base_id;					//キャラクターＩＤ
	public int win_rate;						//勝率
}

/// <summary>
/// ガチャＰｉｃｋＵｐ排出情報
/// </summary>
public class GachaPickup
{											//pickUpがない場合nullのオブジェクトを返す
	/// <summary>
	/// When there is no pickup the server sends an object with empty values, not null, so readers
	/// must check the IDs themselves; there are always five fixed slots.
	/// </summary>
	public int group_gacha_id;					//ガチャID
	public int character_id1;					//pickUp１
	public int character_id2;					//pickUp２
	public int character_id3;					//pickUp３
	public int character_id4;					//pickUp４
	public int character_id5;					//pickUp５
}
