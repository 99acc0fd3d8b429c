/// <summary>
/// ミッション報酬データ
/// </summary>
public class MissionRewardData
{
	public int mission_id;							//ミッションＩＤ
	/// <summary>
	/// A single prize, not an array.
	/// </summary>
	public PrizeData prize;							//報酬一覧
}
