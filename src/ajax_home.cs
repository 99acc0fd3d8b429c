/// <summary>
/// ユーザ情報定義
/// </summary>
public class UserData
{
	public int user_id;					//ユーザID
	public string name;					//ユーザ名
	public string message;				//ユーザー挨拶メッセージ
	public string transfer_id;			//引き継ぎID
	public int rank;					//ランク
	public int exp;						//ユーザー経験値
	public int next_exp;				//次の経験値
	public int cp_num;					//ＣＰ
	public int gold_num;				//Ｇｏｌｄ
	public int ring_num;				//絆の力の量
	public int friend_code;				//フレンドコード
	public int follow_max;				//フレンド最大数
	public int cost_max;				//COST上限値
	public int follow_num;				//フレンド数
	public int follower_num;			//フォロワー数
	/// <summary>
	/// A prologue-main pair as text, for example end-none; end-start is not written back to the
	/// database.
	/// </summary>
	public string tutorial_status;		//チュートリアルの進捗ステータス
	/**
	 * [end-end][end-none][none-none]
	 * 未対応 [none-start][start-end][end-start]
	 * none = 未完了, start = 開始済み, end = 完了済み
	 * 左側がつねにプロローグ、右側が本編
	 * end-startからデータベースへの反映は行わない
	 */
	public int battlepiece_open;		//バリューキューブが開いているかどうか
	public int pvp_open;				//ジュエルホールが開いているかどうか
	public int bossbattle_open;			//グランド・オード・クエストが開いているかどうか
	public int	character_card_max;		//キャラクターカード所持上限値
	public int	ability_card_max;		//アビリティ所持数上限値
	public int	battlepiece_max;		//バトルピース所持上限値
	/// <summary>
	/// Selects chapter one or chapter two.
	/// </summary>
	public int	chapter_id;				//第一章or第二章を選ぶ

	/// <summary>
	/// One entry per recovering parameter; find an entry by type, not by position.
	/// </summary>
	public TimeRecoverData[] time_recover;
	/*
	 * 時間経過で回復するパラメータ情報の配列
	*/
}

/// <summary>
/// 時間経過で回復するパラメータ情報定義
/// </summary>
public class TimeRecoverData
{
	public int type;				//回復するパラメータの種別
	public int val;					//回復するパラメータの現在値
	public int max;					//回復するパラメータの最大値
	/// <summary>
	/// With val 5, max 10 and 300 seconds, the parameter is full after 5 × 300 = 1500 seconds.
	/// </summary>
	public int time_recover_sec;	//一つ回復するのに掛かる時間(単位：秒)
}

/// <summary>
/// エリアデータ
/// </summary>
public class AreaData
{
	public int area_id;							// エリアID
	public string name;							// エリアの名前
	public int is_open;							// エリアオープンフラグ
	public int is_new;							// エリアNEWフラグ
	/// <summary>
	/// The number of quests in the area not yet played, for the badge.
	/// </summary>
	public int badge;							// エリアのまだ遊んでいないクエストの数
}

/// <summary>
/// マップデータ
/// </summary>
public class MapData
{
	public int area_id;							// エリアID
	public PlaceData[] place_data;
	/*
	* プレイスごとのデータの配列
	*/

	public static class QuestListData {	// QuestData.type as the quest list sorts it (GameDef.QUEST_TYPE_*; PlacePoint counts 0 and 1 as character quests)
		/// <summary>
		/// CHARACTER is a literal 0 rather than a GameDef value, because PlacePoint treats both 0
		/// and 1 as character quests.
		/// </summary>
		public const int CHARACTER = 0, XSSQUEST = GameDef.QUEST_TYPE_CALTAVAN, MAINSTORY = GameDef.QUEST_TYPE_MAIN, EVENT = GameDef.QUEST_TYPE_EVENT;
	}
}

/// <summary>
/// プレイスデータ
/// </summary>
public class PlaceData
{
	public int place_id;						// プレイスID
	public string name;							// プレイスの名前
	public int is_open;							// プレイスオープンフラグ
	public int is_new;							// プレイスNEWフラグ
	/// <summary>
	/// Map position of the place.
	/// </summary>
	public int x;								// x座標
	public int y;								// y座標
}

/*
 * マップ上にあるプレイスのポップアップの定義
*/
public class MapPlacePopup
{
	public int popup_id;						// ポップアップID
	/// <summary>
	/// The sequence is a string, not a number.
	/// </summary>
	public string seq;							// ポップアップのシーケンス
	public int place_id;						// プレイスID
	public int quest_id;						// クエストID
	public int icon_type;						// アイコンタイプ
	public int icon_id;							// アイコンID
	public string message;						// ポップアップのメッセージ
	public PrizeData prize;
}
