/// <summary>
/// ランクマッチランクデータ
/// </summary>
public class PvpRankData
{
	public int next_exp;						//次のランク経験値
	/// <summary>
	/// Both exp values refer to the current rank.
	/// </summary>
	public int exp;							//現在のランク経験値
	public int rank;							//プレイヤーランク
}
