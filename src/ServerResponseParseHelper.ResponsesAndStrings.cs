/*
 * Copies values out of a decoded response dictionary (string keys to objects) into typed response
 * objects, one key per field. Each ParseClass_ method is an iterator, and every MoveNext performs
 * one step and then yields null, so a caller can spread a large response over many steps. The
 * first step always runs ParseClass_ServerWebResponse on the same target, and later steps handle
 * one key each in a fixed order. The scalar helpers at the end share one pattern: a missing key
 * gets a default (empty string, null array or zero), and a present key is converted by a _Core
 * method. Conversion failures are written as text lines into the StringBuilder passed by
 * reference. The array helpers expect a List<object> under the key and convert each element under
 * a name such as key[index].
 */
using System.Text;
using System.Collections;
using System.Collections.Generic;

public partial class ServerResponseParseHelper
{
	/// <summary>
	/// Runs in three steps: shared fields, medal_num, then medal_shop. Nothing is read until the
	/// first MoveNext. A caller that stops before MoveNext returns false leaves the later fields
	/// holding whatever the target already had.
	/// </summary>
	public static IEnumerator ParseClass_MedalChangeExecResponse(Dictionary<string, object> dictionary, MedalChangeExecResponse target)
	{
		// One builder per call is shared by every helper in this method; passing it by ref lets
		// each helper append to the same instance.
		StringBuilder strBldr = new StringBuilder();
		// The shared fields are parsed before any of this type's own keys, and only when the first
		// MoveNext runs, not when the method is called.
		ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBldr);
		// There is one yield after each parse call. With three calls, MoveNext returns true three
		// times and false on the fourth call.
		yield return null;

		ServerResponseParseHelper.ParseInt(dictionary, "medal_num", ref target.medal_num, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseStruct_MedalShopLineupData(dictionary, "medal_shop", ref target.medal_shop, ref strBldr);
		yield return null;
	}

	/// <summary>
	/// Three steps: shared fields, battle_information, then the enemy_battlepiece array.
	/// </summary>
	public static IEnumerator ParseClass_PvpBattleEntryResponse(Dictionary<string, object> dictionary, PvpBattleEntryResponse target)
	{
		StringBuilder strBldr = new StringBuilder();
		ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseStruct_BattleInformation(dictionary, "battle_information", ref target.battle_information, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseStructArray_BattlepieceData(dictionary, "enemy_battlepiece", ref target.enemy_battlepiece, ref strBldr);
		yield return null;
	}

	/// <summary>
	/// Six steps. before and after go through the same PvpRankData parser under different keys, so
	/// the two fields come from separate entries. before is finished one step earlier than after.
	/// </summary>
	public static IEnumerator ParseClass_PvpBattleResultResponse(Dictionary<string, object> dictionary, PvpBattleResultResponse target)
	{
		StringBuilder strBldr = new StringBuilder();
		ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseStruct_PrizeData(dictionary, "reward", ref target.reward, ref strBldr);
		yield return null;

		// get_medal is read from the same top-level dictionary as everything else, not from inside
		// the reward entry parsed one step earlier.
		ServerResponseParseHelper.ParseInt(dictionary, "get_medal", ref target.get_medal, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseStruct_PvpRankData(dictionary, "before", ref target.before, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseStruct_PvpRankData(dictionary, "after", ref target.after, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseStructArray_MissionRewardData(dictionary, "mission_reward", ref target.mission_reward, ref strBldr);
		yield return null;
	}

	/// <summary>
	/// Six steps mixing one struct, three ints and one string; user_id is read last.
	/// </summary>
	public static IEnumerator ParseClass_PvpFindBattleRivalResponse(Dictionary<string, object> dictionary, PvpFindBattleRivalResponse target)
	{
		StringBuilder strBldr = new StringBuilder();
		ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseStruct_CardData(dictionary, "card_data", ref target.card_data, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseInt(dictionary, "user_rank", ref target.user_rank, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseInt(dictionary, "pvp_rank", ref target.pvp_rank, ref strBldr);
		yield return null;

		// Through ParseString an absent user_name becomes string.Empty rather than keeping its old
		// value.
		ServerResponseParseHelper.ParseString(dictionary, "user_name", ref target.user_name, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseInt(dictionary, "user_id", ref target.user_id, ref strBldr);
		yield return null;
	}

	/// <summary>
	/// Four steps. reset_time is the only value here read with ParseLong, so its target field is a
	/// long while medal_num is an int.
	/// </summary>
	public static IEnumerator ParseClass_PvpMedalShopResponse(Dictionary<string, object> dictionary, PvpMedalShopResponse target)
	{
		StringBuilder strBldr = new StringBuilder();
		ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBldr);
		yield return null;

		// The key "list" is also read by RingResponse and ShopListResponse with a different
		// element parser. The method, not the key, decides the element type.
		ServerResponseParseHelper.ParseStructArray_MedalShopLineupData(dictionary, "list", ref target.list, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseInt(dictionary, "medal_num", ref target.medal_num, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseLong(dictionary, "reset_time", ref target.reset_time, ref strBldr);
		yield return null;
	}

	/// <summary>
	/// Seven steps, reading card_data as an array of CardData here. PvpFindBattleRivalResponse
	/// reads the same key as a single CardData.
	/// </summary>
	public static IEnumerator ParseClass_PvpMenuResponse(Dictionary<string, object> dictionary, PvpMenuResponse target)
	{
		StringBuilder strBldr = new StringBuilder();
		ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseStructArray_CardData(dictionary, "card_data", ref target.card_data, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseStruct_PartyData(dictionary, "party_data", ref target.party_data, ref strBldr);
		yield return null;

		// rule_url is taken as the raw value's ToString text; no format check is made on it.
		ServerResponseParseHelper.ParseString(dictionary, "rule_url", ref target.rule_url, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseStruct_PvpRankData(dictionary, "pvp_data", ref target.pvp_data, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseInt(dictionary, "medal_num", ref target.medal_num, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseStructArray_Mission(dictionary, "mission", ref target.mission, ref strBldr);
		yield return null;
	}

	/// <summary>
	/// Seven steps. drama and title are single structs, while time_recover is an array.
	/// </summary>
	public static IEnumerator ParseClass_QuestEntryResponse(Dictionary<string, object> dictionary, QuestEntryResponse target)
	{
		StringBuilder strBldr = new StringBuilder();
		ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseStruct_BattleInformation(dictionary, "battle_information", ref target.battle_information, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseStruct_DramaData(dictionary, "drama", ref target.drama, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseInt(dictionary, "cp_num", ref target.cp_num, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseInt(dictionary, "revive_item_num", ref target.revive_item_num, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseStructArray_TimeRecoverData(dictionary, "time_recover", ref target.time_recover, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseStruct_EpisodeTitleData(dictionary, "title", ref target.title, ref strBldr);
		yield return null;
	}

	/// <summary>
	/// The longest parser here: 24 steps, the shared fields plus 23 keys. A caller that resumes it
	/// once per frame needs 24 frames before MoveNext returns false.
	/// </summary>
	public static IEnumerator ParseClass_QuestResultResponse(Dictionary<string, object> dictionary, QuestResultResponse target)
	{
		StringBuilder strBldr = new StringBuilder();
		ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseInt(dictionary, "add_exp", ref target.add_exp, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseInt(dictionary, "add_card_exp", ref target.add_card_exp, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseInt(dictionary, "add_friendship_exp", ref target.add_friendship_exp, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseInt(dictionary, "add_gold", ref target.add_gold, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseStruct_PartyData(dictionary, "party", ref target.party, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseStruct_FriendData(dictionary, "friend", ref target.friend, ref strBldr);
		yield return null;

		// user_data_before and user_data_after use the same UserData parser. Only the key string
		// decides which snapshot lands in which field, so swapping the keys would swap them
		// silently.
		ServerResponseParseHelper.ParseStruct_UserData(dictionary, "user_data_before", ref target.user_data_before, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseStruct_UserData(dictionary, "user_data_after", ref target.user_data_after, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseInt(dictionary, "next_map_area_id", ref target.next_map_area_id, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseStruct_DramaData(dictionary, "drama", ref target.drama, ref strBldr);
		yield return null;

		// The card_before and card_after pair follows the same rule: one parser and two keys,
		// parsed in before-then-after order.
		ServerResponseParseHelper.ParseStructArray_CardData(dictionary, "card_before", ref target.card_before, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseStructArray_CardData(dictionary, "card_after", ref target.card_after, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseStructArray_MissionRewardData(dictionary, "mission_reward", ref target.mission_reward, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseStructArray_CardData(dictionary, "drop_card_list", ref target.drop_card_list, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseStructArray_BattlepieceData(dictionary, "drop_battlepiece_list", ref target.drop_battlepiece_list, ref strBldr);
		yield return null;

		// drop_prize_list and clear_reward share the PrizeData array parser but land in separate
		// fields.
		ServerResponseParseHelper.ParseStructArray_PrizeData(dictionary, "drop_prize_list", ref target.drop_prize_list, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseStructArray_PrizeData(dictionary, "clear_reward", ref target.clear_reward, ref strBldr);
		yield return null;

		// is_appear_raid_boss and the other is_ keys go through ParseInt into int fields, so they
		// carry a number rather than a bool.
		ServerResponseParseHelper.ParseInt(dictionary, "is_appear_raid_boss", ref target.is_appear_raid_boss, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseStructArray_OpenQuestShowInfo(dictionary, "open_character_quest_list", ref target.open_character_quest_list, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseStructArray_ResultEventData(dictionary, "result_event", ref target.result_event, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseInt(dictionary, "quest_character_id", ref target.quest_character_id, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseInt(dictionary, "open_ability_id", ref target.open_ability_id, ref strBldr);
		yield return null;

		// is_present is the last key. Its step ends the iteration, and the following MoveNext
		// returns false.
		ServerResponseParseHelper.ParseInt(dictionary, "is_present", ref target.is_present, ref strBldr);
		yield return null;
	}

	/// <summary>
	/// Three steps: shared fields, battle_information, then support_attack_list.
	/// </summary>
	public static IEnumerator ParseClass_RaidEntryResponse(Dictionary<string, object> dictionary, RaidEntryResponse target)
	{
		StringBuilder strBldr = new StringBuilder();
		ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseStruct_BattleInformation(dictionary, "battle_information", ref target.battle_information, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseStructArray_RaidSupportAttackData(dictionary, "support_attack_list", ref target.support_attack_list, ref strBldr);
		yield return null;
	}

	/// <summary>
	/// Carries no keys of its own. A single step fills the shared fields, and the second MoveNext
	/// returns false.
	/// </summary>
	public static IEnumerator ParseClass_RaidFriendHelpCallResponse(Dictionary<string, object> dictionary, RaidFriendHelpCallResponse target)
	{
		StringBuilder strBldr = new StringBuilder();
		ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBldr);
		yield return null;
	}

	/// <summary>
	/// Five steps: shared fields, then one string array and three ints.
	/// </summary>
	public static IEnumerator ParseClass_RaidFriendSupportAttackReplyResponse(Dictionary<string, object> dictionary, RaidFriendSupportAttackReplyResponse target)
	{
		StringBuilder strBldr = new StringBuilder();
		ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBldr);
		yield return null;

		// An absent friend_name_list leaves the field null, whereas an absent string key gives
		// string.Empty, so code reading this field has to handle null.
		ServerResponseParseHelper.ParseStringArray(dictionary, "friend_name_list", ref target.friend_name_list, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseInt(dictionary, "support_attack_count", ref target.support_attack_count, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseInt(dictionary, "reward_item_unit", ref target.reward_item_unit, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseInt(dictionary, "total_item_count", ref target.total_item_count, ref strBldr);
		yield return null;
	}

	/// <summary>
	/// Nine steps, mostly ints. The three coin counts are read as separate keys; no total is
	/// computed here, and total_coin_event_num comes straight from the dictionary.
	/// </summary>
	public static IEnumerator ParseClass_RaidGetRewardResponse(Dictionary<string, object> dictionary, RaidGetRewardResponse target)
	{
		StringBuilder strBldr = new StringBuilder();
		ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseInt(dictionary, "owner_reward_coin_event_num", ref target.owner_reward_coin_event_num, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseInt(dictionary, "entry_reward_coin_event_num", ref target.entry_reward_coin_event_num, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseInt(dictionary, "total_coin_event_num", ref target.total_coin_event_num, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseStructArray_RaidHelperData(dictionary, "helper_list", ref target.helper_list, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseInt(dictionary, "defeat_count", ref target.defeat_count, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseInt(dictionary, "is_get_owner_defeat_reward", ref target.is_get_owner_defeat_reward, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseInt(dictionary, "is_get_helper_defeat_reward", ref target.is_get_helper_defeat_reward, ref strBldr);
		yield return null;

		// The same key is also read by QuestResultResponse, with the same ParseInt call.
		ServerResponseParseHelper.ParseInt(dictionary, "is_appear_raid_boss", ref target.is_appear_raid_boss, ref strBldr);
		yield return null;
	}

	/// <summary>
	/// Six steps. event_info is one struct and raid_boss_list an array; the three ints follow.
	/// </summary>
	public static IEnumerator ParseClass_RaidListResponse(Dictionary<string, object> dictionary, RaidListResponse target)
	{
		StringBuilder strBldr = new StringBuilder();
		ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseStruct_RaidEventInfo(dictionary, "event_info", ref target.event_info, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseStructArray_RaidBossData(dictionary, "raid_boss_list", ref target.raid_boss_list, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseInt(dictionary, "defeat_count", ref target.defeat_count, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseInt(dictionary, "next_reward_count", ref target.next_reward_count, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseInt(dictionary, "is_enable_support_attack", ref target.is_enable_support_attack, ref strBldr);
		yield return null;
	}

	/// <summary>
	/// Fourteen steps. The first eight keys match QuestResultResponse in name, parser and order. It
	/// lacks next_map_area_id, drama and mission_reward, and everything after drop_prize_list.
	/// </summary>
	public static IEnumerator ParseClass_RaidResultResponse(Dictionary<string, object> dictionary, RaidResultResponse target)
	{
		StringBuilder strBldr = new StringBuilder();
		ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseInt(dictionary, "add_exp", ref target.add_exp, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseInt(dictionary, "add_card_exp", ref target.add_card_exp, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseInt(dictionary, "add_friendship_exp", ref target.add_friendship_exp, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseInt(dictionary, "add_gold", ref target.add_gold, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseStruct_PartyData(dictionary, "party", ref target.party, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseStruct_FriendData(dictionary, "friend", ref target.friend, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseStruct_UserData(dictionary, "user_data_before", ref target.user_data_before, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseStruct_UserData(dictionary, "user_data_after", ref target.user_data_after, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseStructArray_CardData(dictionary, "card_before", ref target.card_before, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseStructArray_CardData(dictionary, "card_after", ref target.card_after, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseStructArray_CardData(dictionary, "drop_card_list", ref target.drop_card_list, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseStructArray_BattlepieceData(dictionary, "drop_battlepiece_list", ref target.drop_battlepiece_list, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseStructArray_PrizeData(dictionary, "drop_prize_list", ref target.drop_prize_list, ref strBldr);
		yield return null;
	}

	/// <summary>
	/// A single step that fills only the shared fields.
	/// </summary>
	public static IEnumerator ParseClass_RaidSetStatusResponse(Dictionary<string, object> dictionary, RaidSetStatusResponse target)
	{
		StringBuilder strBldr = new StringBuilder();
		ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBldr);
		yield return null;
	}

	/// <summary>
	/// Two steps, with the same body as ParseClass_RegistAccountResponse.
	/// </summary>
	public static IEnumerator ParseClass_DbgDbgRegistAccountResponse(Dictionary<string, object> dictionary, DbgDbgRegistAccountResponse target)
	{
		StringBuilder strBldr = new StringBuilder();
		ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBldr);
		yield return null;

		// account_id is kept as a string; a missing key gives string.Empty, not null.
		ServerResponseParseHelper.ParseString(dictionary, "account_id", ref target.account_id, ref strBldr);
		yield return null;
	}

	/// <summary>
	/// Two steps: shared fields, then account_id as a string.
	/// </summary>
	public static IEnumerator ParseClass_RegistAccountResponse(Dictionary<string, object> dictionary, RegistAccountResponse target)
	{
		StringBuilder strBldr = new StringBuilder();
		ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseString(dictionary, "account_id", ref target.account_id, ref strBldr);
		yield return null;
	}

	/// <summary>
	/// Five steps. Two arrays under list and packs, then ring_num and banner_id as ints.
	/// </summary>
	public static IEnumerator ParseClass_RingResponse(Dictionary<string, object> dictionary, RingResponse target)
	{
		StringBuilder strBldr = new StringBuilder();
		ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseStructArray_ShopItemData(dictionary, "list", ref target.list, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseStructArray_GachaPack(dictionary, "packs", ref target.packs, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseInt(dictionary, "ring_num", ref target.ring_num, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseInt(dictionary, "banner_id", ref target.banner_id, ref strBldr);
		yield return null;
	}

	/// <summary>
	/// Two steps: shared fields, then ring_num.
	/// </summary>
	public static IEnumerator ParseClass_RingChangeExecResponse(Dictionary<string, object> dictionary, RingChangeExecResponse target)
	{
		StringBuilder strBldr = new StringBuilder();
		ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseInt(dictionary, "ring_num", ref target.ring_num, ref strBldr);
		yield return null;
	}

	/// <summary>
	/// Two steps: shared fields, then the episode array.
	/// </summary>
	public static IEnumerator ParseClass_ScenarioListResponse(Dictionary<string, object> dictionary, ScenarioListResponse target)
	{
		StringBuilder strBldr = new StringBuilder();
		ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseStructArray_EpisodeData(dictionary, "episode", ref target.episode, ref strBldr);
		yield return null;
	}

	/// <summary>
	/// Three steps: shared fields, card_max and cp_num.
	/// </summary>
	public static IEnumerator ParseClass_CardExtendResponse(Dictionary<string, object> dictionary, CardExtendResponse target)
	{
		StringBuilder strBldr = new StringBuilder();
		ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseInt(dictionary, "card_max", ref target.card_max, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseInt(dictionary, "cp_num", ref target.cp_num, ref strBldr);
		yield return null;
	}

	/// <summary>
	/// Two steps: shared fields, then cp_num.
	/// </summary>
	public static IEnumerator ParseClass_ShopBuyResponse(Dictionary<string, object> dictionary, ShopBuyResponse target)
	{
		StringBuilder strBldr = new StringBuilder();
		ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseInt(dictionary, "cp_num", ref target.cp_num, ref strBldr);
		yield return null;
	}

	/// <summary>
	/// Two steps, reading "list" with the ShopItemData array parser, as RingResponse does.
	/// </summary>
	public static IEnumerator ParseClass_ShopListResponse(Dictionary<string, object> dictionary, ShopListResponse target)
	{
		StringBuilder strBldr = new StringBuilder();
		ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseStructArray_ShopItemData(dictionary, "list", ref target.list, ref strBldr);
		yield return null;
	}

	/// <summary>
	/// Three steps. tournament_battle_id is read as a long.
	/// </summary>
	public static IEnumerator ParseClass_TournamentBattleResponse(Dictionary<string, object> dictionary, TournamentBattleResponse target)
	{
		StringBuilder strBldr = new StringBuilder();
		ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseLong(dictionary, "tournament_battle_id", ref target.tournament_battle_id, ref strBldr);
		yield return null;

		// The key string must match the incoming key as the dictionary compares it. Key and field
		// share the same spelling here.
		ServerResponseParseHelper.ParseStruct_TournamentBattleInformation(dictionary, "tournament_battle_infomation", ref target.tournament_battle_infomation, ref strBldr);
		yield return null;
	}

	/// <summary>
	/// Two steps: shared fields, then tournament_history_list.
	/// </summary>
	public static IEnumerator ParseClass_TournamentBattleHistoryResponse(Dictionary<string, object> dictionary, TournamentBattleHistoryResponse target)
	{
		StringBuilder strBldr = new StringBuilder();
		ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseStructArray_TournamentHistoryData(dictionary, "tournament_history_list", ref target.tournament_history_list, ref strBldr);
		yield return null;
	}

	/// <summary>
	/// A single step that fills only the shared fields.
	/// </summary>
	public static IEnumerator ParseClass_TournamentBattleResultResponse(Dictionary<string, object> dictionary, TournamentBattleResultResponse target)
	{
		StringBuilder strBldr = new StringBuilder();
		ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBldr);
		yield return null;
	}

	/// <summary>
	/// Eight steps. The tournament party is a TournamentPartyData struct, while quest_party_list
	/// uses the plain PartyData array parser.
	/// </summary>
	public static IEnumerator ParseClass_TournamentDetailResponse(Dictionary<string, object> dictionary, TournamentDetailResponse target)
	{
		StringBuilder strBldr = new StringBuilder();
		ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseStruct_TournamentDetail(dictionary, "tournament_detail", ref target.tournament_detail, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseInt(dictionary, "cost_max", ref target.cost_max, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseStruct_TournamentPartyData(dictionary, "tournament_party", ref target.tournament_party, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseStructArray_PartyData(dictionary, "quest_party_list", ref target.quest_party_list, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseStructArray_CardData(dictionary, "card_list", ref target.card_list, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseStruct_TournamentUserData(dictionary, "tournament_user_data", ref target.tournament_user_data, ref strBldr);
		yield return null;

		// round_battle_num is read last, after all the structs and arrays.
		ServerResponseParseHelper.ParseInt(dictionary, "round_battle_num", ref target.round_battle_num, ref strBldr);
		yield return null;
	}

	/// <summary>
	/// A single step that fills only the shared fields.
	/// </summary>
	public static IEnumerator ParseClass_TournamentEntryResponse(Dictionary<string, object> dictionary, TournamentEntryResponse target)
	{
		StringBuilder strBldr = new StringBuilder();
		ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBldr);
		yield return null;
	}

	/// <summary>
	/// Four steps. The same party and card keys appear in TournamentDetailResponse under different
	/// names: tournament_party there, party here.
	/// </summary>
	public static IEnumerator ParseClass_TournamentPartyGetResponse(Dictionary<string, object> dictionary, TournamentPartyGetResponse target)
	{
		StringBuilder strBldr = new StringBuilder();
		ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseInt(dictionary, "cost_max", ref target.cost_max, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseStruct_TournamentPartyData(dictionary, "party", ref target.party, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseStructArray_CardData(dictionary, "card_list", ref target.card_list, ref strBldr);
		yield return null;
	}

	/// <summary>
	/// A single step that fills only the shared fields.
	/// </summary>
	public static IEnumerator ParseClass_TournamentPartySetResponse(Dictionary<string, object> dictionary, TournamentPartySetResponse target)
	{
		StringBuilder strBldr = new StringBuilder();
		ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBldr);
		yield return null;
	}

	/// <summary>
	/// Two steps: shared fields, then tournament_rank_list.
	/// </summary>
	public static IEnumerator ParseClass_TournamentRankResponse(Dictionary<string, object> dictionary, TournamentRankResponse target)
	{
		StringBuilder strBldr = new StringBuilder();
		ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseStructArray_TournamentRankData(dictionary, "tournament_rank_list", ref target.tournament_rank_list, ref strBldr);
		yield return null;
	}

	/// <summary>
	/// A single step that fills only the shared fields.
	/// </summary>
	public static IEnumerator ParseClass_TournamentRewardResponse(Dictionary<string, object> dictionary, TournamentRewardResponse target)
	{
		StringBuilder strBldr = new StringBuilder();
		ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBldr);
		yield return null;
	}

	/// <summary>
	/// Same keys, parsers and order as ParseClass_TournamentBattleResponse: three steps.
	/// </summary>
	public static IEnumerator ParseClass_TournamentUnfinishedBattleResponse(Dictionary<string, object> dictionary, TournamentUnfinishedBattleResponse target)
	{
		StringBuilder strBldr = new StringBuilder();
		ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseLong(dictionary, "tournament_battle_id", ref target.tournament_battle_id, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseStruct_TournamentBattleInformation(dictionary, "tournament_battle_infomation", ref target.tournament_battle_infomation, ref strBldr);
		yield return null;
	}

	/// <summary>
	/// Eight steps. prologue_anime and opening_anime share the AnimeData parser under different
	/// keys.
	/// </summary>
	public static IEnumerator ParseClass_TutorialQuestEntryResponse(Dictionary<string, object> dictionary, TutorialQuestEntryResponse target)
	{
		StringBuilder strBldr = new StringBuilder();
		ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseInt(dictionary, "prologue_quest_id", ref target.prologue_quest_id, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseInt(dictionary, "start_area_id", ref target.start_area_id, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseStructArray_DramaData(dictionary, "drama_list", ref target.drama_list, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseStruct_AnimeData(dictionary, "prologue_anime", ref target.prologue_anime, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseStruct_AnimeData(dictionary, "opening_anime", ref target.opening_anime, ref strBldr);
		yield return null;

		// battle_movie is a plain string; an absent key gives string.Empty.
		ServerResponseParseHelper.ParseString(dictionary, "battle_movie", ref target.battle_movie, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseStruct_UserData(dictionary, "user_data", ref target.user_data, ref strBldr);
		yield return null;
	}

	/// <summary>
	/// A single step that fills only the shared fields.
	/// </summary>
	public static IEnumerator ParseClass_TutorialStatusResponse(Dictionary<string, object> dictionary, TutorialStatusResponse target)
	{
		StringBuilder strBldr = new StringBuilder();
		ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBldr);
		yield return null;
	}

	/// <summary>
	/// Four steps: shared fields, then three ints, ending with item_num.
	/// </summary>
	public static IEnumerator ParseClass_UserContinueResponse(Dictionary<string, object> dictionary, UserContinueResponse target)
	{
		StringBuilder strBldr = new StringBuilder();
		ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseInt(dictionary, "battlepiece_drop_rate", ref target.battlepiece_drop_rate, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseInt(dictionary, "cp_num", ref target.cp_num, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseInt(dictionary, "item_num", ref target.item_num, ref strBldr);
		yield return null;
	}

	/// <summary>
	/// Three steps: shared fields, val and cp_num. ParseClass_UserRecoverBpResponse has the same
	/// body.
	/// </summary>
	public static IEnumerator ParseClass_UserRecoverApResponse(Dictionary<string, object> dictionary, UserRecoverApResponse target)
	{
		StringBuilder strBldr = new StringBuilder();
		ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseInt(dictionary, "val", ref target.val, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseInt(dictionary, "cp_num", ref target.cp_num, ref strBldr);
		yield return null;
	}

	/// <summary>
	/// Three steps with the same keys as the Ap variant, filling a different target type.
	/// </summary>
	public static IEnumerator ParseClass_UserRecoverBpResponse(Dictionary<string, object> dictionary, UserRecoverBpResponse target)
	{
		StringBuilder strBldr = new StringBuilder();
		ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseInt(dictionary, "val", ref target.val, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseInt(dictionary, "cp_num", ref target.cp_num, ref strBldr);
		yield return null;
	}

	/// <summary>
	/// Two steps. Unlike the Ap and Bp variants, no cp_num is read.
	/// </summary>
	public static IEnumerator ParseClass_UserRecoverTpResponse(Dictionary<string, object> dictionary, UserRecoverTpResponse target)
	{
		StringBuilder strBldr = new StringBuilder();
		ServerResponseParseHelper.ParseClass_ServerWebResponse(dictionary, target, ref strBldr);
		yield return null;

		ServerResponseParseHelper.ParseInt(dictionary, "val", ref target.val, ref strBldr);
		yield return null;
	}

	/// <summary>
	/// Converts by calling ToString on the raw value, so a number 5 becomes "5". The conversion
	/// never fails, so no message is ever appended to the builder. A null item throws
	/// NullReferenceException.
	/// </summary>
	private static void ParseString_Core(object item, string stName, ref string fieldString, ref StringBuilder stringBuilder)
	{
		fieldString = item.ToString();
	}

	/// <summary>
	/// After this call the field never keeps its previous value. An absent key gives string.Empty,
	/// so callers cannot tell an absent key from an empty string value.
	/// </summary>
	public static void ParseString(Dictionary<string, object> dictionary, string stName, ref string fieldString, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName)) {
			ParseString_Core(dictionary[stName], stName, ref fieldString, ref stringBuilder);
		} else {
			fieldString = string.Empty;
		}
	}

	/// <summary>
	/// Replaces the field with a fresh array of list.Count elements. An empty list gives a
	/// zero-length array, while a missing key gives null.
	/// </summary>
	public static void ParseStringArray(Dictionary<string, object> dictionary, string stName, ref string[] fieldStringArray, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName)) {
			// Any value that is not a List<object> makes this cast throw InvalidCastException. A
			// null value casts to null, and list.Count then throws.
			var list = (List<object>)dictionary[stName];
			fieldStringArray = new string[list.Count];
			var index = 0;
			foreach (var item in list) {
				// Each array slot is passed by ref, so the core writes straight into the new
				// array. The third element, for example, lands at [2] under the name key[2].
				ParseString_Core(list[index], stName + "[" + index + "]", ref fieldStringArray[index], ref stringBuilder);
				index++;
			}
		} else {
			fieldStringArray = null;
		}
	}

	/// <summary>
	/// sbyte.TryParse accepts only whole numbers from -128 to 127 in the current culture's format.
	/// On failure the out parameter becomes 0 and one line "convert error &lt;name&gt;" is
	/// appended. For example, "200" fails, leaving 0 and adding a line, while "-5" succeeds with
	/// -5.
	/// </summary>
	private static void ParseSbyte_Core(object item, string stName, ref sbyte fieldSbyte, ref StringBuilder stringBuilder)
	{
		// Text like "1.5" or "True", from a fractional or boolean value, also fails here, because
		// TryParse sees only the ToString text.
		if (!sbyte.TryParse(item.ToString(), out fieldSbyte)) {
			stringBuilder.AppendLine("convert error " + stName);
		}
	}

	/// <summary>
	/// An absent key sets 0 without adding any message. Absent and a parsed "0" therefore look the
	/// same, and only values that fail to convert are recorded.
	/// </summary>
	public static void ParseSbyte(Dictionary<string, object> dictionary, string stName, ref sbyte fieldSbyte, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName)) {
			ParseSbyte_Core(dictionary[stName], stName, ref fieldSbyte, ref stringBuilder);
		} else {
			fieldSbyte = 0;
		}
	}

	/// <summary>
	/// Works like ParseStringArray, but each element goes through TryParse. A bad element becomes 0
	/// in place and adds its own line, while the rest are still filled: the list [1, 300] gives {1,
	/// 0} plus "convert error key[1]". A missing key gives null.
	/// </summary>
	public static void ParseSbyteArray(Dictionary<string, object> dictionary, string stName, ref sbyte[] fieldSbyteArray, ref StringBuilder stringBuilder)
	{
		if (dictionary.ContainsKey(stName)) {
			var list = (List<object>)dictionary[stName];
			fieldSbyteArray = new sbyte[list.Count];
			var index = 0;
			foreach (var item in list) {
				// Each element gets its own indexed name, so an error line points to the exact
				// position that failed.
				ParseSbyte_Core(list[index], stName + "[" + index + "]", ref fieldSbyteArray[index], ref stringBuilder);
				index++;
			}
		} else {
			fieldSbyteArray = null;
		}
	}
}
