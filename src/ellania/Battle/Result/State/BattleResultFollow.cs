/*
 * A PlayMaker state that fires Next when the result response names a friend with a nonzero user id
 * who is not yet followed, and Cancel otherwise. Raid battles read the raid response, and other
 * battles read the quest response.
 */
using HutongGames.PlayMaker;

namespace ellania.Battle.Result.State
{
		[ActionCategory("BattleResult")]
		public class BattleResultFollow : FsmStateAction
		{
				#region - public -
				
				public override void OnEnter()
				{
						bool is_next = true;

						is_next = false;

						// フレンドを獲得できるか
						if (BattleScene.instance.rule_data.raid_)
						{
								RaidResultResponse response = BattleScene.instance.battle_result.raid_response_data;
								// The null check comes first, so a missing friend record falls
								// through to Cancel.
								if (response.friend != null && response.friend.user_id != 0 && response.friend.is_follow == 0)
								{
										is_next = true;
								}
						}
						else
						{
								QuestResultResponse response = BattleScene.instance.battle_result.response_data;
								if (response.friend != null && response.friend.user_id != 0 && response.friend.is_follow == 0)
								{
										is_next = true;
								}
						}
						
						if (is_next)
						{
								Fsm.Event("Next");
						}
						else
						{
								Fsm.Event("Cancel");
						}
				}

				#endregion
		}
}
