using System;
using UnityEngine;
using ellania;

/// <summary>
/// The player's data kept between scenes: what the last server responses gave and what one
/// screen hands over to the next (battle entry, results, cached selections).
/// GameSystem loads it as the resource System/GameData and works on a copy.
/// </summary>
public class GameData : ScriptableObject
{
	/// <summary>Values of pvp_battle_result_type_, sent as the "win" flag of PvpBattleResult.</summary>
	public static class PvPBatlteResultType
	{
		public const int LOSE	= 0;
		public const int WIN	= 1;
	}

	public UserData					user_data						= new UserData();
	public CardData[]				card_list_						= null;
	public PartyData[]				party_							= null;
	public int						party_leader_character_id_		= 0;
	public SlotItemData				slot_item_data_					= new SlotItemData();
	public DateTime					recover_date_;
	public RaidEventInfo			raid_event_info_				= null;

	public int						select_area_id_					= 0;
	public int						player_place_id_				= 0;
	public DateTime					quest_entry_time_;
	public TimeRecoverData			quest_entry_ap_recover_			= null;

	public BattleInformation		battle_infomation_				= null;
	public int						continue_item_count_			= 0;
	public bool						battle_auto_target_				= false;
	public PrizeData[]				quest_clear_reward_				= null;
	public ResultEventData[]		result_event_data_				= null;
	public bool						is_appear_raid_boss_			= false;

	public ellania.Boss.BossSystemCacheData	boss_cache_data_	= new ellania.Boss.BossSystemCacheData();	// the boss battle chosen on the boss screens, kept over the battle

	public bool						raid_battle_flag_				= false;
	public RaidSupportAttackData[]	raid_pursuit_					= null;

	public bool						pvp_battle_flag_				= false;
	public int						pvp_battle_result_type_			= 0;
	public bool						pvp_battle_retire				= false;
	public int[]					pvp_battle_enemy_party_			= null;
	/// <summary>[0] is the player's side, [1] the opponent's.</summary>
	public PvPResultData[]			pvp_result_data_				= new PvPResultData[] { new PvPResultData(), new PvPResultData() };

	public bool						tournament_battle_flag_			= false;
	public long						tournament_battle_id_			= 0;
	public TournamentBattleInformation	tournament_battle_infomation_	= null;

	/// <summary>The card with this id in card_list_, or null.</summary>
	public CardData getCard(long in_card_id)
	{
		if (card_list_ != null) {
			foreach (CardData card in card_list_) {
				if (card != null && card.card_id == in_card_id) {
					return card;
				}
			}
		}
		return null;
	}
}
