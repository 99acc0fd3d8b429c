/*
 * Requests home-screen data from the server on entry, after hiding the launcher panel. On success
 * it first copies the response's user fields into the shared GameSystem user data. That data, plus
 * the rest of the response, then goes to the header, area places, present badge, party icons,
 * feature icons, slot items and app message. It also reports any earned Google Play achievements
 * and registers header and launcher events, then hands off to the base class. Failure is passed
 * straight to the base class.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using System;
using System.Collections.Generic;
using ellania;
using ellania.Portal;

namespace ellania.Home
{
	[ActionCategory("Home")]
	public class HomeConnectionState : ellania.State.ConnectionBaseState
	{
		/// <summary>
		/// Indices into the user data's time_recover array; the header code below reads entries 0
		/// and 1 by literal index instead.
		/// </summary>
		private const int	time_recover_ap_		= 0;
		private const int	time_recover_spirit_	= 1;
		private const int	time_recover_challenge_	= 2;
		
		private GameSystem	game_system_;
		private HomeMain	home_main_;

		public HomeConnectionState() {}
		
		public override void OnEnter()
		{
			GameSystem.portal_manager._launcher_ctrl.EnablePanel(false);

			game_system_	= GameSystem.instance;
			home_main_		= HomeMain.instance;

			// The answer comes back through the _requestSuccess or _requestFailure overrides
			// below.
			_request( HomeRequest.Create() );
		}

		protected override void _requestSuccess( ServerWebResponse in_response )
		{
			HomeResponse home_responce = in_response as HomeResponse;
			// Must run first: every later step reads the user data this call writes into the
			// shared game data.
			UserData user_data = _setUserData( home_responce );

			// Needs the rank just copied, so it comes after _setUserData.
			_googleplayCheckAchievement( user_data, home_responce.last_clear_episode );

			_setHeaderUserData( user_data );
			_setTournament( home_responce );

			home_main_.area_place_manager.setAreaData( home_responce.area, home_responce.next_map_area_id );
			home_main_.present.setPresentCount( home_responce.present_num );

			// The spirit entry's seconds-until-recovery are added to the current UTC time and
			// stored as local time; for example, 300 seconds gives a date five minutes from now.
			DateTime date_time = DateTime.UtcNow.AddSeconds( user_data.time_recover[time_recover_spirit_].time_recover_sec );
			game_system_.game_data.recover_date_ = date_time.ToLocalTime();

			_setPvPOpen( user_data.pvp_open );
			// The boss battle challenge count is the current value of the challenge entry, index
			// 2, so time_recover needs at least three entries.
			_setBossBattle( user_data.bossbattle_open, user_data.time_recover[time_recover_challenge_].val );

			home_main_.home_party.setPartyMemberIcon( home_responce.party );

			// The first party slot is taken as the leader, so the response party must not be
			// empty.
			game_system_.game_data.party_leader_character_id_ = home_responce.party[ 0 ];

			// A null help_bonus leaves whatever message HomeMain already holds.
			if( home_responce.help_bonus != null )
			{
				home_main_.helper_bonus_message = home_responce.help_bonus;
			}

			// The stamps are copied into a new list that HomeMain keeps; HomeLoginBonusPopupState
			// later walks this list.
			var		login_bonus_list = new List< LoginStamp >();

			foreach( LoginStamp data in home_responce.login_bonus )
			{
				login_bonus_list.Add( data );
			}
			home_main_.login_bonus_stamp_list = login_bonus_list;

			game_system_.game_data.raid_event_info_ = home_responce.raid_event_info;

			// スロット.
			var item_data = game_system_.game_data.slot_item_data_;
			// The ring count comes from the response's user data, the ticket counts from the
			// response root; the item data is then assigned back to the game data.
			item_data.ring_num							= home_responce.user_data.ring_num;
			item_data.slot_lot_all_ticket				= home_responce.slot_lot_all_ticket;
			item_data.slot_lot_single_ticket			= home_responce.slot_lot_single_ticket;
			game_system_.game_data.slot_item_data_		= item_data;

			// Exact-type test: a subclass of InfoMessage takes the else branch, which shows a
			// fixed text with an empty voice.
			if( home_responce.info_message.GetType() == typeof( InfoMessage ) )
			{
				InfoMessage[] messages = new InfoMessage[1]
				{
					new InfoMessage()
				};
				messages[0].message = home_responce.info_message.message;
				messages[0].voice = home_responce.info_message.voice;
				
				home_main_.apuri_control.setApuriMessage( messages );
			}
			else
			{
				InfoMessage[] messages = new InfoMessage[1]
				{
					new InfoMessage()
				};
				messages[0].message = "テストメッセージ";
				messages[0].voice = string.Empty;
				
				home_main_.apuri_control.setApuriMessage( messages );
			}

			home_main_.caltavan_data_list = home_responce.caltavan_story_list;
			// The story list may be null; the feature icon is opened once any story has a non-zero
			// is_quest_open and is never closed here.
			if( home_main_.caltavan_data_list != null )
			{
				foreach( CaltavanStoryData caltavan in home_main_.caltavan_data_list )
				{
					if( caltavan.is_quest_open != 0 )
					{
						home_main_.caltavan_story_icon_item.setFeatureOpen( true );
					}
				}
			}

			// Events are registered only after all home data has been applied.
			home_main_.registerHeaderEvent();
			home_main_.registerLauncherEvent();

			// Base handling runs last, after every field above is set.
			base._requestSuccess( in_response );
		}

		protected override void _requestFailure( ServerWebResponse in_response )
		{
			base._requestFailure( in_response );
		}

		/// <summary>
		/// Copies each listed field from the response onto game_data.user_data and returns that
		/// object; fields not listed keep their earlier values.
		/// </summary>
		private UserData _setUserData( HomeResponse in_home_responce )
		{
			var user_data = game_system_.game_data.user_data;

			HomeResponse home = in_home_responce;

			user_data.user_id = home.user_data.user_id;
			user_data.name = home.user_data.name;
			user_data.message = home.user_data.message;
			user_data.transfer_id = home.user_data.transfer_id;
			user_data.rank = home.user_data.rank;
			user_data.exp = home.user_data.exp;
			user_data.next_exp = home.user_data.next_exp;
			user_data.cp_num = home.user_data.cp_num;
			user_data.gold_num = home.user_data.gold_num;
			user_data.friend_code = home.user_data.friend_code;
			user_data.follow_num = home.user_data.follow_num;
			user_data.follow_max = home.user_data.follow_max;
			user_data.follower_num = home.user_data.follower_num;
			user_data.tutorial_status = home.user_data.tutorial_status;
			user_data.battlepiece_open = home.user_data.battlepiece_open;
			user_data.ring_num = home.user_data.ring_num;
			user_data.pvp_open = home.user_data.pvp_open;
			user_data.bossbattle_open = home.user_data.bossbattle_open;
			user_data.character_card_max = home.user_data.character_card_max;
			user_data.ability_card_max = home.user_data.ability_card_max;
			user_data.battlepiece_max = home.user_data.battlepiece_max;
			user_data.chapter_id = home.user_data.chapter_id;
			user_data.time_recover = home.user_data.time_recover;

			return user_data;
		}

		private void _setHeaderUserData( UserData in_user_data )
		{
			HeaderController header = GameSystem.portal_manager._header_ctrl;

			UserData user = in_user_data;
			header.SetUserName( user.name );
			header.SetRank( user.rank );
			header.SetStone( user.cp_num );
			header.SetMoney( user.gold_num );
			header.SetRing( user.ring_num );
			header.SetEXP( user.exp, user.next_exp );
			// Entry 0 feeds the AP gauge and entry 1 the spirit gauge, each with current value,
			// maximum and seconds until recovery.
			header.SetAP( user.time_recover[ 0 ].val, user.time_recover[ 0 ].max, user.time_recover[ 0 ].time_recover_sec );
			header.SetSpirit( user.time_recover[ 1 ].val, user.time_recover[ 1 ].max, user.time_recover[ 1 ].time_recover_sec );
		}

		private void _setTournament( HomeResponse in_home_responce )
		{
			HeaderController header = GameSystem.portal_manager._header_ctrl;

			HomeResponse home = in_home_responce;
			
			header.SetStrongFinals( home.tournament_home_info );
			// The player status frame is turned on every time home data arrives.
			header._strongest_finals.setPlayerStatusFrameEnable( true );
		}

		private void _setPvPOpen( int in_pvp_open )
		{
			// Any non-zero value counts as open.
			bool pvp_open = in_pvp_open != 0;
			home_main_.pvp_icon_item.setFeatureOpen( pvp_open );
		}

		private void _setBossBattle( int in_boss_battle_open, int in_challenge_count )
		{
			bool boss_battle_open = in_boss_battle_open != 0;
			// The challenge count is set before the open state on every call.
			home_main_.boss_battle_icon_item.setChallengeCount( in_challenge_count );
			home_main_.boss_battle_icon_item.setFeatureOpen( boss_battle_open );
		}

		private void _googleplayCheckAchievement( UserData in_data, int in_last_clear_episode )
		{
			// googleplayのアチーブメントのチェック
			if( SingletonBase< SocialPlatformManager >.Instance.IsAvailable && SingletonBase< SocialPlatformManager >.Instance.IsAuthenticated )
			{
				// Thresholds are cumulative: last clear episode 3 with rank 25 yields STORY1 to
				// STORY3 plus PLAYER_RANK_10 and PLAYER_RANK_20.
				var variable_list = new List< Achievement.AchievementID >();

				if( 1 <= in_last_clear_episode ){	variable_list.Add( Achievement.AchievementID.STORY1_CLEAR );	}
				if( 2 <= in_last_clear_episode ){	variable_list.Add( Achievement.AchievementID.STORY2_CLEAR );	}
				if( 3 <= in_last_clear_episode ){	variable_list.Add( Achievement.AchievementID.STORY3_CLEAR );	}
				if( 4 <= in_last_clear_episode ){	variable_list.Add( Achievement.AchievementID.STORY4_CLEAR );	}
				if( 5 <= in_last_clear_episode ){	variable_list.Add( Achievement.AchievementID.STORY5_CLEAR );	}

				if( 10 <= in_data.rank ){	variable_list.Add( Achievement.AchievementID.PLAYER_RANK_10 );	}
				if( 20 <= in_data.rank ){	variable_list.Add( Achievement.AchievementID.PLAYER_RANK_20 );	}
				if( 30 <= in_data.rank ){	variable_list.Add( Achievement.AchievementID.PLAYER_RANK_30 );	}
				if( 50 <= in_data.rank ){	variable_list.Add( Achievement.AchievementID.PLAYER_RANK_50 );	}
				
				// Nothing is reported when no threshold is reached.
				if( 0 < variable_list.Count )
				{
					GameSystem.instance.system_data.achievement.ReportAchievements( variable_list );
				}
			}
		}
	}
}
