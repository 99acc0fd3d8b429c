/*
 * A PlayMaker state that decides whether the drop screen is shown. It collects the card, battle
 * piece and prize drop lists from the raid or quest response into a ResultItemData. It then fires
 * Next if any list has something to show, and Cancel otherwise.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Battle.Result.State
{
		[ActionCategory("BattleResult")]
		public class BattleResultItem : FsmStateAction
		{
				// 必要なものを格納
				public class ResultItemData
				{
						public CardData[] card_list_ = null;
						
						public BattlepieceData[] battlepiece_list_ = null;
						
						public PrizeData[] prize_list_ = null;
				}

				public override void OnEnter()
				{
						// 表示するかどうかを決める
						ResultItemData data = new ResultItemData();

						if (BattleScene.instance.rule_data.raid_)
						{
								RaidResultResponse response = BattleScene.instance.battle_result.raid_response_data;
								data.card_list_ = response.drop_card_list;
								data.battlepiece_list_ = response.drop_battlepiece_list;
								data.prize_list_ = response.drop_prize_list;
						}
						else
						{
								QuestResultResponse response = BattleScene.instance.battle_result.response_data;
								data.card_list_ = response.drop_card_list;
								data.battlepiece_list_ = response.drop_battlepiece_list;
								data.prize_list_ = response.drop_prize_list;
						}

						if (IsNext(data))
						{
								Fsm.Event("Next");
						}
						else
						{
								Fsm.Event("Cancel");
						}
				}

				/// <summary>
				/// Gives true for any Character card, any battle piece or any prize; cards of other
				/// types alone give false. All three lists must be non-null, because their Length
				/// is read.
				/// </summary>
				private bool IsNext(ResultItemData in_response)
				{
						// アイテムがあるか？
						if (in_response.card_list_.Length > 0)
						{
								foreach(CardData data in in_response.card_list_)
								{
										if (data.card_type == CardData.CardType.Character)   // カード
										{
												return true;
										}
								}
						}	
						
						if (in_response.battlepiece_list_.Length > 0)
						{
								return true;
						}

						if (in_response.prize_list_.Length > 0)
						{
								return true;
						}

						return false;
				}
		}
}
