/*
 * クエスト情報
 */
public class QuestData {
	public int quest_id;				//クエストのＩＤ
	public string name;					//クエスト名
	public int type;					//クエストのタイプ
	public int place_id;				//プレイスＩＤ
	public int chapter;					//文字列：対象の章・ページ数
	public int sequence;				//対象のシーケンス
	public int step_now;				//探索回数：現在値
	public int step_max;				//探索回数：最大値
	public int limit_type;				//limitタイプ
	/// <summary>
	/// IDs of BattleLimit entries, matched by limit_id.
	/// </summary>
	public int[] limit_id;				//制限リミットテーブルID
	public int character_id;			//クエストキャラクター
	public int ap;						//疲労度
	public int level;					// クエストの成長レベル
	/// <summary>
	/// These three flags are sbyte, not int like most flags here, so assignments need casts.
	/// </summary>
	public sbyte is_new;				//フラグ：new
	public sbyte is_open;				//フラグ：open
	public sbyte is_clear;				//フラグ：開放
	public long end;					//期間限定クエストの終了時間
	public Mission[] mission;			//ミッション
	public PrizeData prize;				//報酬情報

	public static class QuestPattern {	// BattleInformation.quest_pattern
		public const int NORMAL = GameDef.QUEST_PATTERN_NORMAL;
		/// <summary>
		/// ALERT stays unique only while no GameDef pattern uses PVP + 1.
		/// </summary>
		public const int ALERT = GameDef.QUEST_PATTERN_PVP + 1;	// GameDef has no alert pattern: the next free value
	}
}

/*
 * 開放クエストの情報
 */
public class OpenQuestShowInfo
{
	public int quest_id;						//クエストのＩＤ
	public QuestShowInfo quest_show_info;		//クエスト表示情報
}

public class QuestShowInfo
{
	public string area_name;					//エリア名
	public string place_name;					//プレイス名
	public string quest_name;					//クエスト名
}

public class BattleInformation
{
	public int quest_id;						//クエストＩＤ
	/// <summary>
	/// Holds QuestData.QuestPattern values.
	/// </summary>
	public int quest_pattern;					//ウェーブパターン
	public string quest_name;					//クエスト名

	public int battle_type;						//戦闘種別
	public string bgm_name;						//使用する戦闘音楽名
	public string boss_bgm_name;				//ボス用戦闘音楽名
	public int background_id;					//背景Ｉｄ
	public string tips;							//バトルTIPS
	/// <summary>
	/// Given in seconds.
	/// </summary>
	public int rule_timelimit;					//戦闘時間制限(秒)

	public Mission[] mission;
	/*
	 * ミッション
	*/

	public EnemyWave[] enemy_wave;
	/*
	 * 敵情報ウェーブ
	*/
	public BattleCharacterData[] party;
	/*
	 * パーティ情報
	*/

	public BattlepieceBattleData[] battlepiece;
	/*
	 * バトルピース情報
	*/

	public int battlepiece_drop_rate;			//バトルピースドロップ率に掛ける係数：千分位で指定
	/// <summary>
	/// Chooses whether the skill gauge starts full or at 0.
	/// </summary>
	public int is_init_skill_gauge_full;		//バトル開始時のスキルゲージのMAX/0状態を指定
}

/// <summary>
/// 敵情報ウェーブ
/// </summary>
public class EnemyWave
{
	public BattleCharacterData[] enemy;
	/*
	 * 敵の一覧
	*/
}

/// <summary>
/// バトルキャラクター情報
/// </summary>
public class BattleCharacterData
{
	public int base_id;							//ベースＩＤ
	public string name;							// 名前
	public int sd_chara_id;						//メッシュＩＤ
	public int character_id;					//カードＩＤ

	public int lv;								//レベル
	/// <summary>
	/// Holds the value at the end of battle, not the starting HP.
	/// </summary>
	public int hp;								//ＨＰ(バトル終了状態の値)
	public int atk;								//攻撃値
	public int def;								//防御値
	public int rec;								//回復値
	public int guts;							//根性値
	public int style;							//戦闘スタイル
	public int gender;							//性別
	public int legion;							//レギオン

	public int skill_id;						//スキルＩＤ
	public int skill_lv;						//スキルＬｖ
	public string ai_name;						//AI

	public AbilityData[] ability_list;
	/*
	 * アビリティリスト
	*/

	public int position_idx;					//キャラクター配置情報
	public int size_x;							//キャラクターサイズX指定
	public int size_y;							//キャラクターサイズY指定

	public int[] drop_type;						//ドロップタイプ配列
	/// <summary>
	/// Only enemies use gold and the boss flag.
	/// </summary>
	public int gold;							//獲得金額(敵のみ使用)
	/// <summary>
	/// Only 1 marks a boss.
	/// </summary>
	public int boss;							//ボスフラグ：1=ボス

}


/*
 * ミッション
 */
public class Mission
{
	public int mission_id;						//ミッションID
	public int mission_type;					//ミッションタイプ
	public int mission_param;					//ミッションパラメータ

	public string mission_title;				//ミッションメッセージ

	/// <summary>
	/// Documented as true or false but stored as an int.
	/// </summary>
	public int is_clear;						//表示文字列のOpenClose
	/**
	 * =「true：達成済み」「false：未達成」
	 */
	/// <summary>
	/// 報酬情報リスト
	/// </summary>
	public PrizeData prize;
}

/// <summary>
/// バトル制限データ
/// </summary>
public class BattleLimit
{
	public int limit_id;							//制限ＩＤ
	/// <summary>
	/// Zero means no key item is needed.
	/// </summary>
	public int key_item;							//クエストキーアイテムＩＤ : 0で指定アイテム無し
	public int[] legion;							//レギオン制限
	public int[] gender;							//性別制限
	public int[] job;								//JOB制限
	public int cost;								//COST制限
	public int party_num;							//使用キャラクター体数制限
	/// <summary>
	/// For rarity and user rank, 0 means no limit.
	/// </summary>
	public int rarity;								//レアリティー制限 : 0:無し
	public int user_rank;							//使用ユーザーランク制限 : 0:無し
}

/// <summary>
/// 解放したクエストのエピソードタイトルの情報
/// </summary>
public class EpisodeTitleData
{
	public string episode_part;					//エピソードパート表記
	/// <summary>
	/// The episode number is text, not an int.
	/// </summary>
	public string episode_number;				//エピソード番号
	public string episode_title;				//エピソードタイトル
}
