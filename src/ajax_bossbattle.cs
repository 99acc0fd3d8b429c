/// <summary>
/// ボスバトル情報
/// </summary>
public class BossBattleAreaData
{
	/// <summary>
	/// Nesting is area, then boss_list, then quest_list with one entry per difficulty, each
	/// wrapping a full QuestData.
	/// </summary>
	public int area_id;				//エリアＩＤ
	public int is_open;				//オープンステータス
	public string area_name;		//エリア名

	public BossBattleData[] boss_list;
	/*
	 * ボスバトル情報リスト
	*/
}

/// <summary>
/// ボスバトルリスト
/// </summary>
public class BossBattleData
{
	public string boss_name;				//ボスの名前
	public string message;					//ボスメッセージ
	public int boss_character_id;			//ボスキャラのベースＩＤ（イメージテスト用）

	public BossBattleQuestData[] quest_list;
	/*
	 * 難易度リスト
	*/
}

/// <summary>
/// ボスバトルリスト
/// </summary>
public class BossBattleQuestData
{
	public int level;						//難易度
	public int enemy_id;					//敵のＩＤ
	public QuestData quest;					//クエスト情報

	/// <summary>
	/// Both pickup names are filled in only for the case the comment names.
	/// </summary>
	public string pickup_prize_name_1;		//pickup報酬名1	※１０連水着ガチャのみ
	public string pickup_prize_name_2;		//pickup報酬名2　※１０連水着ガチャのみ
}

/// <summary>
/// ボスバトルランキングリスト
/// </summary>
public class BossBattleRankingData
{
	public int	score;			//総合スコア
	public int	ranking;		//総合ランキング
	/// <summary>
	/// The ranked player's profile reuses FriendData.
	/// </summary>
	public FriendData user_data;
}
