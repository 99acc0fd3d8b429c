/*
 * Fills one prize row with an icon, a name and an optional count from a PrizeData. Battle pieces
 * take their icon from the battle piece master's icon_type; other prizes take it from the prize
 * itself. The name and count are then chosen by testing the type against character, ability,
 * battle piece, CP, gold and event point in that order. Any other type is treated as an item from
 * the master.
 */
using UnityEngine;

namespace ellania.Battle
{
		public class QuestResultPrizeItem : MonoBehaviour
		{
				#region - variable -

				[SerializeField]
	
				private ItemIcon item_icon_ = null;
	
				[SerializeField]
	
				private TextMesh item_name_ = null;
				
				[SerializeField]
				
				private TextMesh item_count_ = null;
		
				#endregion
	
				#region - public -

				public void setItem(PrizeData in_prize_data)
				{
						_setItem(in_prize_data);
				}
		
		
				#endregion

				#region - private - 

				private void _setItem(PrizeData in_prize_data)
				{
						PrizeData prize_data = in_prize_data;

						// バトルピースはIconImageの取得先を変える
						if (in_prize_data.type == PrizeData.Type.BATTLE_PIECE)
						{
								// The battle piece is looked up in the master to get the
								// icon_type, which is passed along with the type.
								int icon_type = GameSystem.master_storage.getBattlepiece(in_prize_data.id).icon_type;
								item_icon_.setItem(PrizeData.Type.BATTLE_PIECE, icon_type);
						}
						else
						{
								item_icon_.setItem(prize_data);
						}

						// Character, ability and battle piece prizes hide the count. The other
						// types show it as × followed by num, such as ×3.
						if (_checkPrizeItemInCharacter(prize_data.type))
						{
								CharacterBase character = GameSystem.master_storage.getCharacter(prize_data.id);

								item_name_.text = character.name;
								
								// animal は個数表示をしない
								item_count_.gameObject.SetActive(false);
						}
						else if (_checkPrizeItemInAbility(prize_data.type))
						{
								AbilityBase ability = GameSystem.master_storage.getAbility(prize_data.id);
							
								item_name_.text = ability.name;
								
								item_count_.gameObject.SetActive(false);
						}
						else if (_checkPrizeItemInBattlePiece(prize_data.type))
						{
								BattlepieceBase battle_piece = GameSystem.master_storage.getBattlepiece(prize_data.id);
								
								item_name_.text = battle_piece.name;
								
								item_count_.gameObject.SetActive(false);
						}
						else if (_checkPrizeItemInCP(prize_data.type))
						{
								item_name_.text = "マリアピース";

								item_count_.text = "×" + prize_data.num.ToString();
						}
						else if (_checkPrizeItemInGlen(prize_data.type))
						{
								item_name_.text = "グレン";

								item_count_.text = "×" + prize_data.num.ToString();
						}
						else if (_checkPrizeItemInEventPoint(prize_data.type))
						{
								item_name_.text = "イベントポイント";

								item_count_.text = "×" + prize_data.num.ToString();
						}
						else
						{
								// Any type not matched above is read as an item, and its name
								// comes from the item's text field.
								ItemBase item = GameSystem.master_storage.getItem(prize_data.id);
		
								item_name_.text = item.text;
								
								item_count_.text = "×" + prize_data.num.ToString();
						}
				}

				/// <summary>
				/// ANIMAL and MATE both count as characters, so both take their name from the
				/// character master.
				/// </summary>
				private bool _checkPrizeItemInCharacter(int in_type)
				{
						if (in_type == PrizeData.Type.ANIMAL ||
																						in_type == PrizeData.Type.MATE)
						{
								return true;
						}

						return false;
				}
		
				/// <summary>
				/// Each remaining check compares the type against a single PrizeData.Type constant.
				/// </summary>
				private bool _checkPrizeItemInCP(int in_type)
				{
						if (in_type == PrizeData.Type.GACHA_LOT)
						{
								return true;
						}

						return false;
				}

				private bool _checkPrizeItemInAbility(int in_type)
				{
						if (in_type == PrizeData.Type.ABILITY)
						{
								return true;
						}

						return false;
				}

				private bool _checkPrizeItemInBattlePiece(int in_type)
				{
						if (in_type == PrizeData.Type.BATTLE_PIECE)
						{
								return true;
						}

						return false;
				}
		
				private bool _checkPrizeItemInGlen(int in_type)
				{
						if (in_type == PrizeData.Type.GOLD)
						{
								return true;
						}

						return false;
				}

				private bool _checkPrizeItemInEventPoint(int in_type)
				{
						if (in_type == PrizeData.Type.EVENT_POINT)
						{
								return true;
						}

						return false;
				}
				
				#endregion
		}
}
