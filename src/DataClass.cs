/*
 * Plain data classes that mirror JSON objects received from the server, with field names matching
 * the JSON keys one for one so ServerResponseParseHelper can fill each field from the key of the
 * same name. Instances are created and populated only by those parse helpers, and nested objects
 * and arrays are held as references to further classes here.
 */
using UnityEngine;

/*
 * Serverから受理するJSONの型に必要なクラス群
 */
public class BattlepieceMaterialData {
}

/*
 * Serverから受理するJSONの型に必要なクラス群
 */
public class BossBattleAreaData {
	public int area_id;
	public int is_open;
	public string area_name;
	/// <summary>
	/// Filled by ParseStructArray_BossBattleData; stays null if the key "boss_list" is absent, and
	/// becomes a zero-length array if the JSON array is empty.
	/// </summary>
	public BossBattleData[] boss_list;
}

/// <summary>
///  ボスクエスト情報
/// </summary>
/*
 * Serverから受理するJSONの型に必要なクラス群
 */
public class BossBattleData {
	public string boss_name;
	public string message;
	public int boss_character_id;
	/// <summary>
	/// Each element is built by ParseStruct_BossBattleQuestData_Core; null when "quest_list" is
	/// missing.
	/// </summary>
	public BossBattleQuestData[] quest_list;
}

/*
 * Serverから受理するJSONの型に必要なクラス群
 */
public class BossBattleQuestData {
	public int level;
	public int enemy_id;
	public QuestData quest;
	public string pickup_prize_name_1;
	public string pickup_prize_name_2;
}

/*
 * Serverから受理するJSONの型に必要なクラス群
 */
public class BossBattleRankingData {
	public int score;
	public int ranking;
	public FriendData user_data;
}

/// <summary>
/// カード情報
/// </summary>
/*
 * Serverから受理するJSONの型に必要なクラス群
 */
public class CardData {
	/// <summary>
	/// The only CardData field parsed with ParseLong; every other numeric field here goes through
	/// ParseInt.
	/// </summary>
	public long card_id;
	public int card_type;
	public int base_id;
	public int level;
	public int friendship_level;
	public int friendship_exp;
	public int hp;
	public int atk;
	public int def;
	public int rec;
	public int guts;
	public int skill_lv;
	public int open_ability_num;
	/// <summary>
	/// Parsed before is_lock, so a malformed slot list leaves the fields declared after it unset.
	/// </summary>
	public SlotData[] slot;
	public int is_lock;
	public int is_new;
	public int sell_price;
	public int sell_ring;
	public int exp;
	public int next_exp;
	public int friendship_next_exp;
	public CharacterQuestShowData[] chara_quest_list;
	public CaltavanStoryData caltavan_story;
}

/// <summary>
/// スロット情報
/// </summary>
/*
 * Serverから受理するJSONの型に必要なクラス群
 */
public class SlotData {
	public int type;
	public long card_id;
	public int is_slot_open;
	/// <summary>
	/// アビリティ情報
	/// </summary>
	public AbilityData ability;
}
