/*
 * A PlayMaker state that cancels for raids. Otherwise it fires Next only when the quest response
 * holds at least one mission reward.
 */
using HutongGames.PlayMaker;

namespace ellania.Battle.Result.State
{
		[ActionCategory("BattleResult")]
		public class BattleResultMission: FsmStateAction
		{
				public override void OnEnter()
				{
						// レイドなら表示対象外
						if (BattleScene.instance.rule_data.raid_)
						{
								Fsm.Event("Cancel");
								return;
						}	

						QuestResultResponse response = BattleScene.instance.battle_result.response_data;
				
						// ミッション報酬があるかどうかで分岐
						if (response.mission_reward.Length > 0)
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
