/// <summary>
/// バトルピースデータ
/// </summary>
public class BattlepieceData
{
	public long battlepiece_id;						//バトルピースID
	public int base_id;								//バトルピースキャラクターID
	public int level;								//レベル
	public int next_exp;
	public int exp;									//総経験値
	public int is_lock;								//お気に入り
	/// <summary>
	/// Only the level, the exp totals and the sale values are carried here.
	/// </summary>
	public int sell_price;							//売却価格
	public int sell_ring;							//売却合成リンク
	public int[] param;								//パラメータ
}


/// <summary>
/// バトルピースデータ  バトル用データ
/// </summary>
public class BattlepieceBattleData
{
	/// <summary>
	/// This class holds the ID as int, while BattlepieceData uses long.
	/// </summary>
	public int battlepiece_id;						//バトルピースID
	public int level;								//レベル
	public int[] param;								//パラメータ
}



//バトルピース合成

/// <summary>
/// バトルピース合成 素材用データ
/// </summary>
public class BattlepieceMaterialData
{
	public int material_id;							// 素材となるBattlepieceのID
	/// <summary>
	/// Material ID, value, count and gold cost describe one material entry.
	/// </summary>
	public int material_value;						// 素材マテリアルN
	public int material_num;						// 素材になる個数
	public int material_consume_gold;				// 素材となるために必要なゴールドの量
}
