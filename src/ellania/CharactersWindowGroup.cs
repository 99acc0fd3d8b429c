/*
 * Owns the list of CharacterWindow slots and keeps them in step, by member index, with the party
 * held by SettingMain. setCharactersWindow fills each slot from the party, sets up tab-specific
 * widgets, and starts the Caltavan coroutine in that tab. Pressed windows report back by
 * SendMessage to _pushCharacterWindow or _pushOrder. These record the current member and then
 * drive main_fsm, open an AI window, or toggle that member's order. Each order change writes the
 * same value to party_data.order, the window's button and the matching FieldCharacter. _pushAI
 * reads current_member_index_, so a window press or setCharacterList call must come first.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

namespace ellania
{
	namespace Tournament
	{
		namespace Setting
		{
			//! キャラクターウィンドウグループ
			public class CharactersWindowGroup : MonoBehaviour
			{

				/// <summary>
				/// The last party passed to setCharactersWindow or setLeader; getCurrentCost reads
				/// it. The order and AI handlers read SettingMain.party_data instead.
				/// </summary>
				private TournamentPartyData party_;
				[SerializeField] private List<CharacterWindow> characters_window_list_;	//!< キャラクターのリスト
				[SerializeField] private NumberSpriteManager current_cost_; //!< 現在のコスト
				[SerializeField] private NumberSpriteManager max_cost_; //!< マックスのコスト
				[SerializeField] private PointMoveAnimation party_cost_move_animation_;	//!<パーティコスト移動アニメーション
				[SerializeField] private GameObject order_reset_button_;	//!< オーダーリセットのボタン
				[SerializeField] private ConnectWindow connect_window_;	//!<使用キャラクター数の数位
				[SerializeField] private ConnectChangeWindow connect_change_window_;	//!<使用キャラクター数のサクセス
				[SerializeField] private CaltavanGauge caltavan_gauge_;	//!<サクセスゲージ
				[SerializeField] private TranslationAnimation caltavan_bottom_anim_;	//!< サクセスの下層にあるアニメーション
				[SerializeField] private CaltavanCharactersWindowGroup caltavan_characters_window_group_;	//!<サクセスキャラクターグループ
				[SerializeField] private AIWindow ai_window_l_;	//!<左側のウィンドウ
				[SerializeField] private AIWindow ai_window_r_;	//!<右側のウィンドウ
				[SerializeField] private GameObject leader_button_;	//!<リーダーボタン
				private CardEntity current_card_entity_;
				private int current_member_index_;	//!<現在のパーティメンバーインデックス
				private bool current_leader_flag_;	//!<現在のリーダーか

				public CardEntity current_card_entity
				{
					get{ return current_card_entity_; }
				}
				
				public int current_member_index
				{
					get{ return current_member_index_; }
				}
				
				public bool current_leader_flag
				{
					get{ return current_leader_flag_;}
				}

				public PointMoveAnimation party_cost_move_animation
				{
					get{ return party_cost_move_animation_; }
				}

				public GameObject order_reset_button
				{
					get{ return order_reset_button_; }
				}

				//!使用コネクト数
				public ConnectWindow connect_window
				{
					get{ return connect_window_; }
				}

				//!サクセス時コネクト数
				public ConnectChangeWindow connect_change_window
				{
					get{ return connect_change_window_; }
				} 
				//!サクセスゲージ
				public CaltavanGauge caltavan_gauge
				{
					get{ return caltavan_gauge_; }
				}

				public CaltavanCharactersWindowGroup caltavan_characters_window_group
				{
					get{ return caltavan_characters_window_group_; }
				}

				//!キャラクターウィンドウのセット
				/*
				 *	@param[in]	in_party	パーティデータ
				 */
				public void setCharactersWindow(TournamentPartyData in_party, bool is_download)
				{
					party_ = in_party;
					//リストサイズのチェック
					if(in_party.member.Length != characters_window_list_.Count)
					{
						// A mismatch is only logged. The loop below indexes windows by member
						// index, so more members than windows makes the list indexer throw.
						Debug.LogWarning("The number of a party and windows is different:" 
						+ in_party.member.Length
						+ "!=" +characters_window_list_.Count);
					}

					//createParty時に、order_に正しいデータが入っているとは限らないので、
					//packOrder()を使用して、配列を「1」～より（表示の場合、-1は未設定）
					SettingUtility.packOrder(in_party.member, in_party.order);

					//サクセスか
					bool is_caltavan = Singleton<SettingMain>.instance.tab_index == SettingDef.TabID.Caltavan;
					//キャラクターINDEX
					for(int i = 0; i < in_party.member.Length; ++i)
					{
						//ウィンドウのセット
						characters_window_list_[i].setWindow(party_.member[i]);
						// After packOrder, an order of -1 means unset and shows as button 0.
						characters_window_list_[i].setOrder(party_.order[i]);
						characters_window_list_[i].setAI(party_.ai[i]);
						characters_window_list_[i].setLeader(party_.leader_index == i);
						//同時に押さない様に、押せない状態に設定
						//Updateでしか取れないのでキーを押した直後に移動するとUpdateが呼ばれない事があり危険
						characters_window_list_[i].enabled = false;
						// Windows start disabled, so Update runs only after _down. Long press into
						// character info is allowed only in the Setting tab.
						characters_window_list_[i].setLongTapFlag(Singleton<SettingMain>.instance.tab_index == SettingDef.TabID.Setting);
					}

					order_reset_button_.SetActive(Singleton<SettingMain>.instance.tab_index == SettingDef.TabID.Order);
					// In the Setting tab the leader button moves forward to Z -7 and takes taps.
					// In other tabs it sits at -2 with its collider off.
					SettingUtility.setPositionZ(leader_button_.transform,
					                            Singleton<SettingMain>.instance.tab_index == SettingDef.TabID.Setting ? -7f : -2f);
					leader_button_.GetComponent<BoxCollider2D>().enabled = (
						Singleton<SettingMain>.instance.tab_index == SettingDef.TabID.Setting);

					// Outside the Caltavan tab the gauge and change window are hidden here. In
					// that tab the coroutine turns them on instead.
					if(is_caltavan == false)
					{
						caltavan_gauge_.gameObject.SetActive(false);
						connect_change_window_.gameObject.SetActive(false);
					}

					//コネクト入力
					connect_window_.setPtNum(in_party.connect_limit);

					//サクセス効果
					if(is_caltavan)
					{
						// A coroutine runs at once up to its first yield, so the gauge and change
						// window are set before the guard collider below is enabled. The rest
						// resumes a frame later and turns the guard off.
						StartCoroutine(_startCaltavanCoroutine(in_party));
						// The guard collider blocks input until the coroutine has played the
						// Caltavan animation and released it.
						Singleton<SettingMain>.instance.guard_collider.SetActive(true);
					}
					// The Caltavan window group is refreshed in every tab.
					caltavan_characters_window_group_.setCharactersWindow(in_party);

					//必要なアイコンを全てダウンロードする
					if(is_download)
					{
						// Download is requested after every filled slot has registered its icon
						// callback in setWindow.
						IconManager icon_manager = GameSystem.instance.icon_manager;
						icon_manager.download();
					}

				} 

				//リーダーの設定
				public void setLeader(TournamentPartyData in_party)
				{
					// Refreshes only the leader marks, for each member index.
					party_ = in_party;
					for(int i = 0; i < in_party.member.Length; ++i)
					{
						characters_window_list_[i].setLeader(party_.leader_index == i);
					}
				}

				/// <summary>
				/// Sums the master-data cost of each positive instance ID in party_. Zero and
				/// negative slots add nothing. Example: two filled slots with costs 5 and 8 and
				/// four empty ones give 13. party_ must have been set first.
				/// </summary>
				public int getCurrentCost()
				{
					int cost = 0;

					//自分のパーティのコストだけを計算する
					foreach(long instance_id in party_.member)
					{
						if(0 < instance_id)
						{
							//SelectCharacterCard
							CardData my_card_data = GameSystem.instance.game_data.getCard(instance_id);
							cost += GameSystem.master_storage.getCharacter(my_card_data.base_id).cost;
						}
					}
					
					return cost;
				}
				
				//! コストのセット
				public void setCost(int in_current, int in_max)
				{
					current_cost_.SetNumberSprite(in_current);
					max_cost_.SetNumberSprite(in_max);
				}

				//! オーダーをおしたときにリストの情報を反映させる
				public void setCharacterList(int l_member_index)
				{
					TournamentPartyData party_data = Singleton<SettingMain>.instance.party_data;
					// Same bookkeeping as _pushCharacterWindow, driven by an index instead of a
					// pressed window.
					current_card_entity_ = characters_window_list_[l_member_index].card_entity;
					current_member_index_ = l_member_index;
					current_leader_flag_ = party_data.leader_index == l_member_index;
				}

				//! オーダー設定可能かどうか
				public bool isOrderComplete()
				{
					// Returns false as soon as a filled slot (positive member) has a negative
					// order. Duplicate order values are not checked here. The loop runs over order
					// and indexes member, so member must be at least as long.
					TournamentPartyData party_data = Singleton<SettingMain>.instance.party_data;
					for(int i = 0; i < party_data.order.Length; ++i)
					{
						//オーダーが被っていないことを調べる
						if(0 < party_data.member[i] && party_data.order[i] < 0)
						{
							return false;
						}
					}
					return true;
				}

				//! 大会規約違反のキャラクターが存在するかどうか
				public bool isViolation()
				{
					// Reports true if any slot was flagged. Flags are set only by a Setting-tab
					// setWindow.
					for(int i = 0; i < characters_window_list_.Count; ++i)
					{
						if(characters_window_list_[i].is_violation)
						{
							return true;
						} 
					}
					return false;
				} 

				//! オーダーを自動で設定をする
				public void setOrderAuto()
				{
					// Gives each filled slot with a negative order the smallest unused number from
					// 1 to 6, in slot order. Each value is stored before the next lookup, so all
					// of them differ. Example: orders {2,-1,-1,...} with the first three slots
					// filled give slot 1 order 1 and slot 2 order 3.
					TournamentPartyData party_data = Singleton<SettingMain>.instance.party_data;
					for(int i = 0; i < party_data.order.Length; ++i)
					{
						//オーダーが被っていないことを調べる
						if(0 < party_data.member[i] && party_data.order[i] < 0)
						{
							//0ならそのままセットする
							party_data.order[i] = getEmptyOrder();
							characters_window_list_[i].setOrder(party_data.order[i]);
						}
					}
				}

				//! サクセスに行く前の動作
				public void reverseAnim()
				{
					// Only the Caltavan and AI tabs do anything here.
					switch(Singleton<SettingMain>.instance.tab_index)
					{
					case SettingDef.TabID.Caltavan:
						caltavan_bottom_anim_.reverse();
						break;
					case SettingDef.TabID.AI:
						closeAIWindow();
						break;
					}
				}

				public bool isAnimEnd()
				{
					// Checks only the Caltavan bottom animation, whatever the tab.
					return caltavan_bottom_anim_.isEnd();
				}

				//! AI終わり時ウィンドウクローズ
				public void returnAIWindow()
				{
					// Turns back on the colliders that the AI branch of _pushCharacterWindow
					// turned off.
					for(int i = 0; i < characters_window_list_.Count; ++i)
					{
						characters_window_list_[i].setColliderEnable(true);
					}
				}

				//!キャラクターウィンドウの優先順位
				public void setCharacterWindowPriority(float in_pos_z)
				{
					foreach(CharacterWindow character_window in characters_window_list_)
					{
						Vector3 pos = character_window.transform.localPosition;
						// Overwrites the per-tab Z that setWindow set on each window.
						character_window.transform.localPosition = new Vector3(pos.x, pos.y, in_pos_z);
					}

				}

				//! AIのウィンドウクローズ
				public void closeAIWindow()
				{
					// Closes at most one window, checking the left one first.
					if(ai_window_l_.gameObject.activeSelf)
					{
						ai_window_l_.close();
					}
					else if(ai_window_r_.gameObject.activeSelf)
					{
						ai_window_r_.close();
					}
				}

				private int getEmptyOrder()
				{
					TournamentPartyData party_data = Singleton<SettingMain>.instance.party_data;
					// Returns the first number from 1 to 6 that is absent from party_data.order.
					// Example: {1,-1,3,...} gives 2. When all six are taken it logs and returns
					// -1, which order displays treat as unset.
					for(int j = 1; j <= 6; ++j)
					{
						if(System.Array.IndexOf(party_data.order, j) < 0)
						{
							return j;
						}
					}
					Debug.LogError("logic error");
					return -1;
				}

				//! サクセスの操作をするコルーチン
				/*
				 * @param[in]	in_party	攻撃0時のパーティーデータ
				 */
				private IEnumerator _startCaltavanCoroutine(TournamentPartyData  in_party)
				{
					//サクセス終了のカウントが終わってから、取得エネルギーの更新
					caltavan_gauge_.Initialize();
					// The gauge is initialized before it becomes visible.
					caltavan_gauge_.gameObject.SetActive(true);

					connect_change_window_.gameObject.SetActive(true);
					connect_change_window_.setPtNum(in_party.connect_limit);
					//初期の情報で初期化しているのを更新
					yield return null;

					// Starts one frame after setup so the updated values are shown, then lifts the
					// input guard.
					caltavan_bottom_anim_.play();

					//本来使わなくていいやつを使用する
					Singleton<SettingMain>.instance.guard_collider.SetActive(false);
					yield break;
				}

				//! 押した
				private void _pushCharacterWindow(CharacterWindow in_character_window)
				{
					// If the sender is not found in the list, index stays 0 and the press acts on
					// slot 0.
					int index = 0;
					for(int i = 0; i < characters_window_list_.Count; ++i)
					{
						if(in_character_window == characters_window_list_[i])
						{
							index = i;
							break;
						}
					}
					TournamentPartyData party_data = Singleton<SettingMain>.instance.party_data;

					Singleton<SettingMain>.instance.playSe( "select" );

					current_card_entity_ = in_character_window.card_entity;
					current_member_index_ = index;
					current_leader_flag_ = party_data.leader_index == index;
					
					//ウィンドウの種類を調べる
					switch(Singleton<SettingMain>.instance.tab_index)
					{
					case SettingDef.TabID.Setting:	//設定
						// Sends "Character" only when more than one card is owned; otherwise it
						// sends "NotList".
						if(1 < GameSystem.instance.game_data.card_list_.Length)
						{
							Singleton<SettingMain>.instance.main_fsm.SendEvent("Character");
						}
						else
						{
							Singleton<SettingMain>.instance.main_fsm.SendEvent("NotList");
						}
						break;
					case SettingDef.TabID.AI:
						//どのキャラが押されたら反転してはいけない
						for(int i = 0; i < characters_window_list_.Count; ++i)
						{
							// Every collider stays off until returnAIWindow. Every other window
							// goes back to Z -1, while the pressed one keeps its earlier Z and
							// stays in front.
							characters_window_list_[i].setColliderEnable( false );
							if(in_character_window != characters_window_list_[i])
							{ 
								Vector3 pos = characters_window_list_[i].gameObject.transform.localPosition;
								characters_window_list_[i].gameObject.transform.localPosition = new Vector3(
									pos.x, pos.y, -1f);
							}
						}

						//Indexが偶数の時
						if(index % 2 == 0)
						{
							// Even index opens the left window and odd opens the right; for
							// example, index 3 opens the right one.
							ai_window_l_.open();
						}
						//Indexが奇数の時
						else
						{
							ai_window_r_.open();
						}
						break;
					}
				}
				
				//! オーダー押した
				private void _pushOrder(CharacterWindow in_character_window)
				{
					int index = 0;
					for(int i = 0; i < characters_window_list_.Count; ++i)
					{
						if(in_character_window == characters_window_list_[i])
						{
							index = i;
							break;
						}
					}
					TournamentPartyData party_data = Singleton<SettingMain>.instance.party_data;

					Singleton<SettingMain>.instance.playSe( "select" );
					// Toggle. Only -1 counts as unset and takes the smallest free number. Any
					// other value becomes -1. Example: with orders {1,-1,...}, pressing slot 1
					// gives it 2, and pressing slot 0 clears it.
					int order = party_data.order[index];
					if(order == -1)
					{
						//0になっているレズポンを探す
						order = getEmptyOrder();
					}
					else
					{
						order = -1;
					}

					party_data.order[index] = order;
					in_character_window.setOrder(order);

					//フィールドキャラクターが押されたとき、フィールドキャラクターはordreを持っているのでそれを書き換える。
					FieldCharacter field_character = Singleton<SettingMain>.instance.party_firld.getCharacter(index);
					// The field figure at the same index gets the same order so both displays
					// match.
					field_character.setOrder(order);
					
				}

				//! オーダーリセット押した
				private void _pushOrderReset()
				{
					Singleton<SettingMain>.instance.playSe( "select" );

					TournamentPartyData party_data = Singleton<SettingMain>.instance.party_data;

					//オーダーを調整
					for(int i = 0; i < characters_window_list_.Count; ++i)
					{
						// For each window index, clears the button, party_data.order and the field
						// figure together.
						characters_window_list_[i].setOrder(-1);
						party_data.order[i] = -1;

						FieldCharacter field_character = Singleton<SettingMain>.instance.party_firld.getCharacter(i);
						field_character.setOrder(-1);
					}
				}


				//!AI決定ボタンを押したとき
				private void _pushAI(int in_ai)
				{
					Singleton<SettingMain>.instance.playSe( "select" );
					int mem_index = current_member_index_;

					TournamentPartyData party_data = Singleton<SettingMain>.instance.party_data;
					// Party data stores the AI as a string, while the icons take the int.
					party_data.ai[mem_index] = SettingUtility.converAIIntToString(in_ai);

					//ウィンドウを書き換える
					//フィールドキャラクターのAIアイコンの変更
					FieldCharacter field_character = Singleton<SettingMain>.instance.party_firld.getCharacter(mem_index);

					field_character.setAI(in_ai);
					
					//セットしているAll_ik.pngでAIアイコンがぶれるので、フィールドキャラクターの方から処理をするようにする
					characters_window_list_[mem_index].setAI(in_ai);

					// Reached through the singleton, this puts every window at Z -10 and undoes
					// the -1 set by the AI branch.
					Singleton<SettingMain>.instance.characters_window_group.setCharacterWindowPriority(-10f);
				}
			}
		}
	}
}
