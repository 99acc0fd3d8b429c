/*
 * A PlayMaker state that fires Next only for a non-raid, non-PvP battle whose quest response has
 * at least one clear reward, and fires Cancel otherwise.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Battle.Result.State
{
		[ActionCategory("BattleResult")]
		public class BattleResultQuestFinish : FsmStateAction
		{
				/// <summary>
				/// クエスト初回報酬があるかどうか
				/// </summary>
				private bool is_event_ = false;
		
				public override void OnEnter()
				{
						// Reset on each entry, so the result of an earlier pass through this state
						// does not carry over.
						is_event_ = false;

						if (!BattleScene.instance.rule_data.raid_)
						{
								if (!GameSystem.instance.game_data.pvp_battle_flag_)
								{
										PrizeData[] clear_prize = BattleScene.instance.battle_result.response_data.clear_reward;			
								
										// １件以上あるなら表示対象
										if (clear_prize.Length != 0)
										{
												is_event_ = true;
										}
								}
						}
		
						// 表示対象の場合 
						if (is_event_)
						{
								Fsm.Event("Next");
						}
						else
						{
								Fsm.Event("Cancel");
						}
				}
		}
}
