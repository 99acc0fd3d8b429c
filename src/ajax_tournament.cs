/*
 * 現在のトーナメント情報
*/
public class TournamentHomeInfo
{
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
	public string battle_start;
	public string battle_end;
}


public class TournamentDetail
{
	public TournamentInfo tournament_info;
	public int is_entry;
	public string open_time;
	public string entry_start;
	public string entry_end;
	public string close_time;
	public int regulation_gender;
	public int regulation_job_type;
	public int regulation_cost;
	public int regulation_rarity;
	public string regulation_need_card;
	public int regulation_legion;
	public int regulation_card_lv;
	public TournamentUserRecord tournament_record;
	public TournamentRoundInfo[] tournament_round_info;
	public TournamentRegulationInfo[] regulation_list;
	public TournamentRewardData tournament_reward_data;
}


/*
 * トーナメントパーティ情報
*/
public class TournamentPartyData
{
	/*
	 * メンバー情報
	*/
	public long[] member;
	public string[] ai;
	public int[] order;
	public int leader_index;
	public int connect_limit;
}


/*
 * トーナメントバトル情報
 */
public class TournamentBattleInformation
{
	public string bgm;							//使用する戦闘音楽名
	public int background_id;					//背景Ｉｄ
	public int rule_timelimit;					//戦闘時間制限(秒)
	public TournamentEntryData my_party;		//バトルする相手のトーナメントパーティ情報
	public TournamentEntryData enemy_party;		//バトルされる側のトーナメントパーティ情報
	public TournamentUserRecord my_record;		//バトルする相手レコード
	public TournamentUserRecord enemy_record;	//バトルされる側のレコード
	public int rand_seed;						//バトル乱数シード
}


/*
 * トーナメントエントリー情報
 */
public class TournamentEntryData
{
	/*
	 * 行動順リスト
	*/
	public int[] attack_order;
	public int connect_limit;
	public string user_name;
	public BattleCharacterData[] party;
	public BattlepieceBattleData[] battlepiece;
}


/*
 * トーナメントユーザーレコード情報
*/
public class TournamentUserRecord
{
	public int win_num;							//勝利数
	public int draw_num;						//引分数
	public int lose_num;						//敗北数
	public int win_point;						//勝ち点
	public int rank_order;						//順位
	public int turn_num;						//ターン数
	public int alive_num;						//生存キャラ数
}


/*
 * トーナメントユーザー情報
*/
public class TournamentUserData
{
	/// <summary>
	/// プレイヤー名
	/// </summary>
	public string name;
	/// <summary>
	/// ランク
	/// </summary>
	public int rank;
	/// <summary>
	/// 経験値
	/// </summary>
	public int exp;
	/// <summary>
	/// 次の経験値
	/// </summary>
	public int next_exp;
	/// <summary>
	/// ＣＰ
	/// </summary>
	public int cp_num;
	/// <summary>
	/// ゴールド
	/// </summary>
	public int gold_num;
	/// <summary>
	/// リング
	/// </summary>
	public int ring_num;
	/// <summary>
	/// ＭＡＸコスト
	/// </summary>
	public int cost_max;
	/// <summary>
	/// キャラ上限
	/// </summary>
	public int character_card_max;
	/// <summary>
	/// アビリティ上限
	/// </summary>
	public int ability_card_max;
	/// <summary>
	/// バトルピース上限
	/// </summary>
	public int battlepiece_max;
	/*
	 * 時間で回復する情報
	*/
	public TimeRecoverData[] time_recover;
}


/*
 * トーナメント報酬情報
*/
public class TournamentRewardData
{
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
