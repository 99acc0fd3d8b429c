/*
 * Enters the battle against the rival chosen in SearchConnectionState, using search_user_id_. On
 * success it prepares GameData for the battle scene. It presets the result type to WIN, stores the
 * battle information and builds the enemy party list from the first wave. It also resets both
 * result records, keeps only one wave, stops the BGM and sets "Battle" as the next scene. On
 * failure it hides the panel and adds one back to time_recover[1], up to its max, then updates the
 * header.
 */
using UnityEngine;

namespace ellania.PvP
{
	[HutongGames.PlayMaker.ActionCategory( "PvP" )]
	public class SearchBattleConnectionState : State.ConnectionLauncherDesableState
	{
		private PvPMain		pvp_main_;
		public GameObject	active_object_;

		public override void OnEnter()
		{
			this.pvp_main_ = Singleton<PvPMain>.instance;

			this._request( PvpBattleEntryRequest.Create(
										this.pvp_main_.search_user_id_ ) );
		}

		/// <summary>
		/// The launcher panel is turned off whenever this state is left, whether the request
		/// succeeded or failed.
		/// </summary>
		public override void OnExit()
		{
			GameSystem.portal_manager._launcher_ctrl.EnablePanel( false );
		}

		protected override void _requestSuccess(ServerWebResponse in_response)
		{
			PvpBattleEntryResponse res = in_response as PvpBattleEntryResponse;

			GameData game_data = GameSystem.instance.game_data;

			game_data.pvp_battle_flag_						= true;
			game_data.pvp_battle_result_type_				= GameData.PvPBatlteResultType.WIN;
			game_data.battle_infomation_					= res.battle_information;

			BattleCharacterData[] enemy_party = res.battle_information.enemy_wave[0].enemy;
			// The list has six slots indexed by position_idx, which must lie between 0 and 5.
			// Unfilled slots stay 0, and PartyCharaList hides them.
			int[] enemy_character_id_list = new int[6];
			for( int i = 0; i < enemy_party.Length; ++i )
			{
				enemy_character_id_list[ enemy_party[i].position_idx ] = enemy_party[i].base_id;
			}
			GameSystem.instance.game_data.pvp_battle_enemy_party_			= enemy_character_id_list;

			GameSystem.instance.game_data.pvp_result_data_[0]				= new PvPResultData();
			GameSystem.instance.game_data.pvp_result_data_[1]				= new PvPResultData();

			{
				int wave_count = res.battle_information.enemy_wave.Length;

                if			( wave_count > 1 )
				{
					// The waves are trimmed only after the enemy party has been read from wave 0.
					System.Array.Resize( ref game_data.battle_infomation_.enemy_wave, 1 );
				}
			}
			this.pvp_main_.StopBgm();
			this.pvp_main_.bgm_pvp_flag = false;
			this.pvp_main_.next_scene_name = "Battle";

			base._requestSuccess(in_response);
		}

		protected override void _requestFailure(ServerWebResponse in_response)
		{
			this.active_object_.SetActive( false );

			GameData game_data = GameSystem.instance.game_data;
			
			UserData user_data = game_data.user_data;
			int spirit = game_data.user_data.time_recover[1].val;
			// Adds one point but never goes past max. Example: val 4 with max 5 becomes 5, while
			// val 5 stays 5.
			if ( spirit < game_data.user_data.time_recover[1].max )
			{
				spirit++;
				ellania.Portal.HeaderController hdr = GameSystem.portal_manager._header_ctrl;
				user_data.time_recover[1].val = spirit;
				hdr.SetSpirit( user_data.time_recover[ 1 ].val, user_data.time_recover[ 1 ].max, user_data.time_recover[ 1 ].time_recover_sec );
			}

			base._requestFailure(in_response);
		}
	}
}
