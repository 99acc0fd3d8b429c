/*
 * Shows the first-clear reward popup for a quest. play fills the window from the first prize in
 * the given array, choosing the name, count and title by prize type. It then runs a coroutine that
 * plays the opening animation, waits for is_push_, reverses the animation and sets is_end_.
 * setQuestTitle separately copies the current quest name from the game data into the title text,
 * and callers poll isEnd to know when the popup has closed.
 */
using System.Collections;
using UnityEngine;

namespace ellania.Battle
{
		public class BattleResultQuestFinish : MonoBehaviour
		{
				#region - variable -

				[SerializeField]
	
				private QuestResultPrizeItem prize_item_= null;
		
				[SerializeField]
				
				private TextMesh item_name_ = null;
		
				[SerializeField]
				
				private TextMesh item_count_ = null;
		
				[SerializeField]

				private TextMesh quest_title_ = null;

				[SerializeField]
				
				private TextMesh open_system_text_ = null;

				[SerializeField]
				
				private TextMesh window_title_ = null;

				[SerializeField]
				
				private BaseAnimation in_anime_ = null;
		
				/// <summary>
				/// Raised by _push, and ends the wait between the opening and closing animations.
				/// </summary>
				private bool is_push_ = false;
		
				/// <summary>
				/// Set after the closing animation completes, and read through isEnd.
				/// </summary>
				private bool is_end_ = false;

				#endregion

				#region - public -

				public delegate void Callback();

				public void setQuestTitle()
				{
						_setQuestTitle();
				}

				public void play(PrizeData[] in_prize_data)
				{
						// The content is set before the coroutine starts, so the window is already
						// filled when the opening animation begins.
						_setItem(in_prize_data);
						StartCoroutine(_popup());
				}
		
				public bool isEnd()
				{
						return is_end_;
				}

				#endregion

				#region - private -

				private IEnumerator _popup()
				{
						if (gameObject.activeSelf)
						{
								in_anime_.play();
						}

						// One frame passes after the animation starts before its end state is
						// polled.
						yield return null;

						while(true)
						{
								bool is_end = true;
								if (gameObject.activeSelf)
								{
										if (!in_anime_.isEnd())
										{
												is_end = false;
										}
								}
						
								if (is_end)
								{
										break;
								}
								
								yield return null;
						}

						while(true)
						{
								if (is_push_)
								{
										break;
								}

								yield return null;
						}

						// One frame passes between the press and the start of the closing
						// animation.
						yield return null;

						if (gameObject.activeSelf)
						{
								in_anime_.reverse();
						}

						while(true)
						{
								bool is_end = true;
								if (gameObject.activeSelf)
								{
										if (!in_anime_.isEnd())
										{
												is_end = false;
										}
								}

								if (is_end)
								{
										break;
								}
								
								yield return null;
						}

						is_end_ = true;

						yield return null;
				}
		
				private void _push()
				{
						BattleScene.instance.PlaySe("select");
						is_push_ = true;
				}

				private void _setQuestTitle()
				{
						quest_title_.text = GameSystem.instance.game_data.battle_infomation_.quest_name;
				}

				private void _setItem(PrizeData[] in_prize_data_list)
				{
						// Only the first prize is shown, and the array must hold at least one
						// entry or the index throws.
						PrizeData top_prize_data = in_prize_data_list[0];
						
						// Shared parts are reset first, so each type handler below changes only
						// what differs from that default.
						_setItemInit(top_prize_data);

						switch(top_prize_data.type)
						{
						// Types 1 and 2 both resolve through the character master. Types without a
						// case log an error and keep only the initial setup.
						case 1:
						case 2:
								_setPrizeDataOfCharacter(top_prize_data.id);
								break;
						
						case 3:
								_setPrizeDataOfItem(top_prize_data.id, top_prize_data.num);
								break;
						
						case 4:
								_setPrizeDataOfCP(top_prize_data.num);
								break;
	
						case 5:
								_setPrizeDataOfEventPoint(top_prize_data.num);
								break;
						
						case 6:
								_setPrizeDataOfGold(top_prize_data.num);
								break;
						
						case 7:
								_setPrizeDataOfAbility(top_prize_data.id);
								break;
						
						case 8:
								_setPrizeDataOfBattlePiece(top_prize_data.id);
								break;
				
						case 9:
								_setPrizeDataOfOpenSystem(top_prize_data.id);
								break;
						
						default:
								Debug.LogError(" Prize Type out of range ");
								break;
						}
				}
		
				private void _setItemCountEnable(bool in_enabled)
				{
						item_count_.gameObject.SetActive(in_enabled);
				}
		
				private void _setItemEnable(bool in_enabled)
				{
						prize_item_.gameObject.SetActive(in_enabled);
						item_name_.gameObject.SetActive(in_enabled);
				}

				private void _setItemCount(int in_num)
				{
						// A count of 12 reads ×12.
						item_count_.text = "×" + in_num.ToString();
				}
	
				private void _setItemInit(PrizeData in_prize_data)
				{
						// The default title and a hidden open-system text are restored on every
						// call, so an earlier open-system prize does not leave its layout behind.
						window_title_.text = "クリア報酬を入手しました！";
						open_system_text_.gameObject.SetActive(false);
						
						// For types other than GameDef.PRIZE_TYPE_OPEN, the icon, name and count
						// are switched on here. The type handlers then fill the name and may hide
						// the count again.
						if (in_prize_data.type != GameDef.PRIZE_TYPE_OPEN)
						{
								prize_item_.setItem(in_prize_data);
								prize_item_.gameObject.SetActive(true);
								item_name_.gameObject.SetActive(true);
								_setItemCountEnable(true);
						}
				}

				private void _setPrizeDataOfCharacter(int in_character_id)
				{
						CharacterBase character = GameSystem.master_storage.getCharacter(in_character_id);
				
						item_name_.text = character.name;
				
						// Characters show a name but no count, as do abilities and battle pieces
						// below.
						_setItemCountEnable(false);
				}

				private void _setPrizeDataOfItem(int in_item_id, int in_item_num)
				{
						ItemBase item = GameSystem.master_storage.getItem(in_item_id);
						
						// Items show their master name together with the given count.
						item_name_.text = item.name;
						
						_setItemCount(in_item_num);
				}
		
				private void _setPrizeDataOfCP(int in_item_num)
				{
						item_name_.text = "マリアピース";
						
						_setItemCount(in_item_num);
				}
		
				private void _setPrizeDataOfEventPoint(int in_item_num)
				{
						item_name_.text = "イベントポイント";
				
						_setItemCount(in_item_num);
				}
		
				private void _setPrizeDataOfGold(int in_item_num)
				{
						item_name_.text = "グレン";
						
						_setItemCount(in_item_num);
				}
		
				private void _setPrizeDataOfAbility(int in_ability_id)
				{
						AbilityBase ability = GameSystem.master_storage.getAbility(in_ability_id);
						
						item_name_.text = ability.name;
						
						_setItemCountEnable(false);
				}
		
				private void _setPrizeDataOfBattlePiece(int in_battlepiece_id)
				{
						BattlepieceBase battlepiece = GameSystem.master_storage.getBattlepiece(in_battlepiece_id);

						item_name_.text = battlepiece.name;
						
						_setItemCountEnable(false);
				}

				private void _setPrizeDataOfOpenSystem(int in_open_system_id)
				{
						// Open-system prizes replace the title, show the message text and hide the
						// item icon, name and count.
						window_title_.text = "新機能開放！";
						open_system_text_.gameObject.SetActive(true);
						open_system_text_.text = _getOpenSystemMessage(in_open_system_id);
						
						_setItemEnable(false);
						_setItemCountEnable(false);
				}

				/// <summary>
				/// Builds a two-line message for ids 0 to 2, with a rich-text colour tag around the
				/// feature name on the first line. Any other id logs an error and returns an empty
				/// string, which leaves the text blank.
				/// </summary>
				private string _getOpenSystemMessage(int in_id)
				{
						string ret = string.Empty;

						if (in_id == 0)
						{
								ret += "「<color=#ffff66ff>バトルピース</color>」が使えるようになりました！\n";
								ret += "仲間メニューの「バトルピース」から設定できます。";
						}
						else if (in_id == 1)
						{
								ret += "「<color=#ffff66ff>対戦</color>」が出来るようになりました！\n";
								ret += "ホームの対戦アイコンから対戦画面へ移動できます。";
						}
						else if (in_id == 2)
						{
								ret += "「<color=#ffff66ff>ボスバトル</color>」が出来るようになりました！\n";
								ret += "ホームの対戦アイコンから対戦画面へ移動できます。";
						}
						else
						{
								Debug.LogError("--- out of range !! ---");
						}
								
						return ret;
				}

				private PrizeData _debugQuestClearData()
				{
						Debug.LogWarning(" -- Use Debug Data !! -- ");
				
						PrizeData ret = new PrizeData();
						ret.type = PrizeData.Type.GACHA_LOT;  // 4
						ret.id = 0;
						ret.num = 10;

						return ret;
				}

				#endregion
		}
}
