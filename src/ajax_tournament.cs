/*
 * 現在のトーナメント情報
*/
public class TournamentHomeInfo
{
	/// <summary>
	/// Bundles the tournament and current round records with this user's ranking, entry flag and
	/// round_max.
	/// </summary>
	public TournamentInfo tournament_info;
	public TournamentRoundInfo tournament_round_info;
	public int ranking;
	public int is_entry;
	public int round_max;
}


/*
 * 現在のトーナメント情報
*/
public class TournamentInfo
{
	public int tournament_id;
	public string tournament_name;
	public string banner_image_file;
	public int tournament_status;
	public int round_no;
	public int round_status;
	public int unfinished_flag;
}


/*
 * 現在のラウンド情報
*/
public class TournamentRoundInfo
{
	public string round_name;
	public int battle_limit;
	public int turn_limit;
	public int win_rank;
	/// <summary>
	/// battle_start and battle_end are strings, not numeric times like QuestData.end, so they are
	/// kept exactly as received.
	/// </summary>
	public string battle_start;
	public string battle_end;
}


/*
 * トーナメント報酬情報
*/
public class TournamentRewardData
{
	/// <summary>
	/// from_rank and to_rank give a range of ranks that share one prize_list.
	/// </summary>
	public int from_rank;							//報酬が贈られる順位
	public int to_rank;								//報酬が贈られる順位

	public PrizeData[] prize_list;
}


/*
 * トーナメント順位情報
*/
public class TournamentRankData
{
	public int rank_order;
	public TournamentUserRecord record;
	/// <summary>
	/// user_data reuses FriendData to carry the ranked user's name, rank and card.
	/// </summary>
	public FriendData user_data;

}


/*
 * トーナメント規定情報
*/
public class TournamentRegulationInfo
{
	public string icon;
	public string	name;
	public string	text;
}


/*
 * バトル履歴情報
*/
public class TournamentHistoryData
{
	public int side;				//トーナメントでは敵側・・・
	public int battle_time;
	public int result;
	public string user_name;
}
