/*
 * A PlayMaker state that branches on the dropped cards. It fires Next when the raid or quest
 * response holds at least one ability card, and Cancel otherwise.
 */
using HutongGames.PlayMaker;

namespace ellania.Battle.Result.State
{
		[ActionCategory("BattleResult")]
		public class BattleResultAbility : FsmStateAction
		{
		
		
				#region - public -
		
				public override void OnEnter()
				{
						// 表示するかどうかを決める
						CardData[] list;
				
						if (BattleScene.instance.rule_data.raid_)
						{
								list =  BattleScene.instance.battle_result.raid_response_data.drop_card_list;
						}
						else
						{
								list =  BattleScene.instance.battle_result.response_data.drop_card_list;
						}
		
						if (IsNext(list))
						{
								Fsm.Event("Next");
						}
						else
						{
								Fsm.Event("Cancel");
						}
				}

				#endregion
		
		
				#region - private -

				/// <summary>
				/// An empty list and a list with no ability card both give false, and the first
				/// ability card found ends the scan.
				/// </summary>
				private bool IsNext(CardData[] in_card_data_list)
				{
						// 0なら
						if (in_card_data_list.Length == 0)
						{
								return false;
						}

						// アビリティがあるか？
						foreach(CardData data in in_card_data_list)
						{
								if (data.card_type == CardData.CardType.Ability)
								{		
										return true;
								}
						}

						return false;
				}

				#endregion
		}
}
