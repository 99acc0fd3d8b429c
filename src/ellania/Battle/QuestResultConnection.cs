/*
 * Runs after a battle ends, sends its result to the server, then routes the state machine on the
 * reply. OnEnter scores each mission and takes one of three paths. Raid battles report boss damage
 * and queue the next RaidBoss scene. PvP battles finish at once. Other quests send a quest result
 * with the mission flags and best turn damage. The base class's _request leads back into
 * _requestSuccess, which finishes or sends SKIP, and for quest results copies the server's user
 * data into game data and the portal header.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using ellania;
using ellania.State;
using ellania.RaidBoss;

namespace ellania.Battle
{
	/// <summary>通信成功後の処理</summary>
	[ActionCategory("BattleMain")]
	public class QuestResultConnection : ConnectionBaseState
	{
		//---------------------------------------------------------------------
		// System Methods
		//---------------------------------------------------------------------
		public override void OnEnter()
		{
			// Holds one flag per mission slot: 1 if MissionUtility.Check passes and 0 otherwise.
			// Slots with no mission, or all slots when battle information is null, stay 0 and are
			// sent that way on the quest path.
			int[] mission_results = new int[3];
			BattleScene battle_scene = BattleScene.instance;
			DebugUtility.OutputFields(battle_scene.player_data);
			BattleInformation battle_information = GameSystem.instance.game_data.battle_infomation_;
			if (battle_information != null) {
				Mission[] missions = battle_information.mission;
				if (missions != null) {
					for (int i=0; i<missions.Length; i++) {
						mission_results[i] = (MissionUtility.Check(
							missions[i],
							battle_information.party,
							battle_scene.player_data))? 1: 0;
						Debug.Log("mission[" + i + "] result=" + mission_results[i]);
					}
				}
			}			
			if(BattleScene.instance.rule_data.raid_)
			{
				// ボス討伐バトルのリザルト

				object raid_param = GameSystem.scene_manager.getParameter();
				if(raid_param == null) {
					Debug.LogError("***** RaidBoss.CustomRaidBossData is null *****");
				}
				if(raid_param != null && raid_param.GetType() == typeof(CustomRaidBossData)) {
					CustomRaidBossData param = (CustomRaidBossData)raid_param;
					int remain_hp = 0;
					// The first enemy with data and boss_flag_ set gives the remaining HP. If none
					// is found, remain_hp stays 0 and the full boss HP counts as damage.
					foreach (Character character in battle_scene.enemy_party.characters) {
						if (character.data == null) {
							continue;
						}
						if (character.data.boss_flag_) {
							remain_hp = character.hp;
							Debug.Log("BOSS : " + remain_hp);
							break;
						}
					}

					int damage = 0;					

					//　結果設定
					param.result_ = _getResultType();

					// Damage is the boss HP at battle start minus what is left, e.g. 1000 - 300 =
					// 700. A remain_hp below zero would push damage past the start HP, so it is
					// clamped to that value.
					damage = param.raid_boss_data_.raid_boss_hp - remain_hp;
					if(damage > param.raid_boss_data_.raid_boss_hp)
					{
						// マイナスはブレーキで
						damage = param.raid_boss_data_.raid_boss_hp;
					}

					// raid boss パラメータ構築
					CustomRaidBossData set_param = new CustomRaidBossData();
					// set_param carries the boss data forward, with its HP replaced by what
					// remains, into the next RaidBoss scene. Damage and the request below read
					// param, not set_param.
					set_param.setRaidBossData(param.raid_boss_data_);
					set_param.result_ = param.result_;
					set_param.raid_boss_data_.raid_boss_hp = remain_hp;

					// ボスBATTLE用のパラメータを詰めておく
					GameSystem.scene_manager.setNextScene("RaidBoss", set_param);

					_request(RaidResultRequest.Create(
							param.result_,
							param.raid_boss_data_.raid_boss_id,
							damage));
				}
				else {
					Debug.LogError("***** BOSS_ID : " + raid_param + " *****");
				}
			}
			else if (GameSystem.instance.game_data.pvp_battle_flag_)
			{
				// PVPは特に処理無し.
				Finish();
			}
			else 
			{
				// リザルト送信。
				int quest_id = GameSystem.instance.game_data.battle_infomation_.quest_id;
				int max_turn_total_damage = battle_scene.player_data.max_turn_total_damage_;
				GameSystem.instance.game_data.boss_cache_data_.score = max_turn_total_damage;
				_request(QuestResultRequest.Create(quest_id, 1,
				                                    mission_results[0],
				                                    mission_results[1],
				                                    mission_results[2],
				                                    max_turn_total_damage));
			}
		}

		/// <summary>
		/// Maps the outcome to the code sent to the server: 2 for time up, 1 for a win, 0
		/// otherwise. Time up is tested first, so a battle flagged both won and timed out yields 2.
		/// </summary>
		private int _getResultType()
		{
			BattleScene battle_scene = BattleScene.instance;
			if (battle_scene.time_up) {
				return 2;
			}
			if (battle_scene.win) {
				return 1;

			}
			return 0;
		}

		protected override void _requestSuccess(ServerWebResponse in_response)
		{
			// On raid battles only a win (1) finishes normally. A loss, a time up or any other
			// code sends SKIP.
			if(_raidBossSuccess(in_response))
			{
				int result_type = _getResultType();
				switch(result_type)
				{
				case 1:
					{
						Finish();
					}
					break;
				case 0:
				case 2:
					{
						Fsm.Event("SKIP");
						
					}
					break;		
				default:
					{

						Fsm.Event("SKIP");
					}
					break;
				}

			}
			else
			{
				// Non-raid replies come from the QuestResultRequest sent in OnEnter and are read
				// as QuestResultResponse. Any nonzero is_appear_raid_boss counts as true.
				QuestResultResponse response_data = in_response as QuestResultResponse;
				BattleScene battle_scene = BattleScene.instance;
				battle_scene.battle_result.response_data = response_data;
				GameSystem.instance.game_data.result_event_data_ = response_data.result_event;
				GameSystem.instance.game_data.quest_clear_reward_ = response_data.clear_reward;
				GameSystem.instance.game_data.is_appear_raid_boss_ = (response_data.is_appear_raid_boss != 0)? true : false;

				// チュートリアル中等は雑魚処理(すぐ終わる)へ移動し通常演出もなし
				if(GameSystem.instance.game_data.battle_infomation_.quest_pattern == QuestData.QuestPattern.NORMAL) {
					_setResultData(battle_scene);
				}
				else if(GameSystem.instance.game_data.battle_infomation_.quest_id == 210101) {
					_setResultData(battle_scene);
				} 
				else if (GameSystem.instance.game_data.battle_infomation_.quest_id == 210102 &&
				         GameSystem.instance.game_data.battle_infomation_.quest_pattern == QuestData.QuestPattern.ALERT) {
					// アラートボスバトル編成確認用の最終バトルチュートリアル（ユーザー情報のみ更新する）
					_setResultData(battle_scene);
				}
				else {
					Fsm.Event("SKIP");
				}
			}
		}

		/// <summary>
		/// Applies the server's post-battle user data and refreshes the header, then finishes.
		/// Quest 210102 in the ALERT pattern still gets its user data updated, but sends SKIP
		/// instead of finishing.
		/// </summary>
		private void _setResultData(BattleScene scene)
		{
			// userの更新情報をセットする
			_setUserData(scene.battle_result.response_data.user_data_after);
			_setHeader();

			// アラートボスバトル編成確認用の最終バトルチュートリアル（アラート1度目はリザルト演出なし）
			if (GameSystem.instance.game_data.battle_infomation_.quest_id == 210102 &&
			    GameSystem.instance.game_data.battle_infomation_.quest_pattern == QuestData.QuestPattern.ALERT) {
				Fsm.Event("SKIP");	
			} else {
				Finish();
			}
		}

		protected override void _requestFailure(ServerWebResponse in_response)
		{
			base._requestFailure(in_response);
		}

		/// <summary>リザルトの後の値で、userの情報を書き換える。</summary>
		private void _setUserData(UserData in_after_user_data)
		{
			// Copies only the listed fields into the existing user data object, so any field not
			// listed keeps its current value.
			UserData user_data = GameSystem.instance.game_data.user_data;
			UserData new_user_data = in_after_user_data;
			user_data.rank = new_user_data.rank;
			user_data.exp = new_user_data.exp;
			user_data.next_exp = new_user_data.next_exp;
			user_data.gold_num = new_user_data.gold_num;
			user_data.cp_num = new_user_data.cp_num;
			user_data.time_recover = new_user_data.time_recover;
			user_data.follow_max = new_user_data.follow_max;
			user_data.chapter_id = new_user_data.chapter_id;
			user_data.battlepiece_open = new_user_data.battlepiece_open;
			user_data.pvp_open = new_user_data.pvp_open;
			GameSystem.instance.game_data.user_data = user_data;
		}

		/// <summary>ポータルのヘッダー情報を更新する。</summary>
		/// <remarks>
		/// Resultでの値更新処理はポータルヘッダにも影響するので、こちらも更新っておく。
		/// </remarks>
		private void _setHeader()
		{
			UserData user_data = GameSystem.instance.game_data.user_data;
			ellania.Portal.HeaderController header = GameSystem.portal_manager._header_ctrl;
			// Expects time_recover to hold at least two entries: index 0 feeds the AP display and
			// index 1 the spirit display. Both are read before the header null check.
			TimeRecoverData ap_data = user_data.time_recover[0];
			TimeRecoverData spirit_data= user_data.time_recover[1];
			if(header != null){
				header.SetRank(user_data.rank);
				header.SetMoney(user_data.gold_num);
				header.SetStone(user_data.cp_num);
				header.SetEXP(user_data.exp, user_data.next_exp);
				header.SetAP(ap_data.val, ap_data.max, ap_data.time_recover_sec);
				header.SetSpirit(spirit_data.val, spirit_data.max, spirit_data.time_recover_sec);
			}
		}


		/// <summary>
		/// Returns true only on raid battles, after storing the reply on the battle result as a
		/// RaidResultResponse. The as cast stores null if the reply is another type.
		/// </summary>
		private bool _raidBossSuccess(ServerWebResponse in_response)
		{
			if(BattleScene.instance.rule_data.raid_)
			{
				RaidResultResponse response_data = in_response as RaidResultResponse;
				BattleScene.instance.battle_result.raid_response_data =  response_data;
			}
			else
			{
				return false;
			}
			return true;
		}
	}
}
