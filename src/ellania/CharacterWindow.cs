/*
 * Shows one party slot. setWindow fills the slot from a card instance ID, picks the empty or
 * filled sprite, decides which child widgets appear for the current SettingMain tab, and records a
 * regulation-violation flag. Presses go through _down, _push and _up. _down enables the component
 * so Update adds up held time in down_frame_. A hold of 0.5 seconds in the Setting tab hands off
 * to the character-info scene. A shorter press passes the window to the group's
 * _pushCharacterWindow by message.
 */
using UnityEngine;
using ellania.CharacterInfo;

namespace ellania
{
	namespace Tournament
	{
		namespace Setting
		{
			//! キャラウィンドウ
			public class CharacterWindow : MonoBehaviour
			{
				[SerializeField] private GameObject window_child_object_;	//!< ウィンドウの子オブジェクト
				[SerializeField] private TextMesh name_;	//!< 名前
				[SerializeField] private TextMesh hp_;	//!< 体力
				[SerializeField] private TextMesh atk_;		//!< 攻撃
				[SerializeField] private TextMesh def_;		//!< 防御
				[SerializeField] private TextMesh rec_;		//!< 回復
				[SerializeField] private TextMesh guts_;	//!< 気合い
				[SerializeField] private GameObject leader_;	//!< リーダー
				[SerializeField] private CharacterInfomation chara_info_;	//!< 情報	
				[SerializeField] private ListCharacterIcon chara_icon_;	//!< アイコン
				[SerializeField] private OrderButton order_button_;	//!< オーダー順
				[SerializeField] private AIIcon ai_icon_;	//!< AIアイコン
				[SerializeField] private GameObject violation_info_;	//!< 違反情報
				/// <summary>
				/// Replaced on every nonzero setWindow call. Update opens the info screen only when
				/// its base_.base_id is positive.
				/// </summary>
				private CardEntity card_entity_; //!< カードデータ
				private tk2dSprite window_;
				private BoxCollider2D collider_;
				/// <summary>
				/// Seconds, not frames: Update adds Time.deltaTime since the last _down. _push
				/// treats any positive value as proof that Update ran at least once during the
				/// press.
				/// </summary>
				private float down_frame_;
				private bool is_violation_;
				/// <summary>
				/// When false, Update still adds up time but never opens the info screen. The group
				/// sets this true only in the Setting tab.
				/// </summary>
				private bool long_tap_flag_ = true; //!< 長押しをするかどうか

				//! カードデータ
				public CardEntity card_entity
				{
					get{ return card_entity_; }
				}

				public bool is_violation
				{
					get{ return is_violation_;}
				}


				public void setLongTapFlag(bool in_long_tap_flag)
				{
					long_tap_flag_ = in_long_tap_flag;
				}

				//! ウィンドウをセットする
				/*!	@param[in]	in_instance_id	インスタンスID(IDが0の場合はリセットする) */
				public void setWindow(long in_instance_id)
				{
					SettingDef.TabID tab_index = Singleton<SettingMain>.instance.tab_index;
					is_violation_ = false;

					// ID 0 hides the slot and returns after is_violation_ was cleared, so a hidden
					// slot never counts as a violation.
					if(in_instance_id == 0)
					{
						Debug.LogWarning("setWindow instance_id error=" + in_instance_id);
						this.gameObject.SetActive(false);
						return;
					}

					//初期値
					if(in_instance_id < 0)
					{
						// A negative ID marks an empty slot. It shows the empty sprite with a live
						// collider and all detail widgets hidden, and it stays visible only in the
						// Setting tab.
						window_.spriteId = window_.GetSpriteIdByName("party_button_status_empty");
						collider_.enabled = true;
						window_child_object_.SetActive(false);
						card_entity_ = new CardEntity();
						chara_info_.gameObject.SetActive(false);
						chara_icon_.gameObject.SetActive(false);
						order_button_.gameObject.SetActive(false);
						ai_icon_.gameObject.SetActive(false);
						violation_info_.SetActive(false);

						this.gameObject.SetActive(tab_index == SettingDef.TabID.Setting);
						return;
					}
					this.gameObject.SetActive(true);

					// A filled window takes taps only in the Setting and AI tabs.
					collider_.enabled = (tab_index == SettingDef.TabID.Setting || tab_index == SettingDef.TabID.AI);

					CardData card_data = GameSystem.instance.game_data.getCard(in_instance_id);
					card_entity_ = new CardEntity(card_data);
					
					//ウィンドウセット
					window_.spriteId = window_.GetSpriteIdByName("party_button_status");

					_setCharacter(card_entity_);
					window_child_object_.SetActive(true);

					Vector3 pos = this.transform.localPosition;
					// Z is -10 in the AI tab and -1 otherwise. setCharacterWindowPriority and the
					// AI branch of _pushCharacterWindow later overwrite this same Z.
					this.transform.localPosition = new Vector3(pos.x, pos.y, tab_index == SettingDef.TabID.AI ? -10f : -1f);
					ai_icon_.gameObject.SetActive(tab_index == SettingDef.TabID.AI);
					order_button_.gameObject.SetActive(tab_index == SettingDef.TabID.Order);
					
					//違反の確認
					is_violation_ = tab_index == SettingDef.TabID.Setting && RegulationUtility.checkViolation(card_data, card_entity_.chara_, Singleton<SettingMain>.instance.tournament_detail);
					// Violations are checked only in the Setting tab. In other tabs the flag stays
					// false, so the group's isViolation sees violations only after a Setting-tab
					// setup.
					violation_info_.SetActive(is_violation_ );
				}

				public void setOrder(int in_order)
				{
					order_button_.setOrder(in_order);
				}

				public void setAI(int in_ai)
				{
					ai_icon_.setAI(in_ai);
				}

				public void setAI(string in_ai)
				{
					int icon_index = SettingUtility.converAIStringToInt( in_ai );
					setAI( icon_index );
				}

				public void setColliderEnable( bool enable )
				{
					collider_.enabled = enable;
				}

				public void setLeader(bool in_leader)
				{
					leader_.SetActive(in_leader);
				}


				//! スタート
				private void Awake()
				{
					// setWindow uses both components, so it must not run before this object has
					// awoken.
					window_ = this.gameObject.GetComponent<tk2dSprite>();
					collider_ = this.gameObject.GetComponent<BoxCollider2D>();
				}

				//! 更新
				private void Update()
				{
					// Time adds up even when long taps are off, because _push relies on
					// down_frame_ being positive.
					down_frame_+=Time.deltaTime;

					if(long_tap_flag_ == false)
						return;

					// Once 0.5 s is reached, the component disables itself and zeroes the timer,
					// so a long press fires at most once per press. At 60 fps this is about 30
					// updates.
					if(0.5f <= down_frame_)
					{
						this.enabled = false;
						down_frame_ = 0f;

						//空のキャラ情報は表示しない
						if(0 < card_entity_.base_.base_id)
						{
							Singleton<SettingMain>.instance.playSe( "select" );

							//戻る設定を640的な感じで作る
							SettingData prev_data = GameSystem.scene_manager.getParameter() as SettingData;

							if(prev_data == null)
							{
								prev_data = new SettingData();
							}
							
							//前回の値を記録
							prev_data.scroll_value_ = Singleton<SettingMain>.instance.setting_list_holder.character_list.scroll_area.Value;
							prev_data.pushNextScene();
							CharacterInfo. CharacterInfoData character_info_data = new CharacterInfoData();
							character_info_data.prev_param = prev_data;
							character_info_data.temp_card_data = card_entity_.base_;
							// Scene name and parameter are written before "End" is sent to
							// main_fsm, so they are in place when that event is handled.
							Singleton<SettingMain>.instance.next_scene_name = "CharacterInfomation";
							Singleton<SettingMain>.instance.next_parameter = character_info_data;
							Singleton<SettingMain>.instance.main_fsm.SendEvent( "End" );

						}					
					}
				}
		
				//! 廃棄
				private void OnDestroy()
				{
				}

				//! キャラクターのセット
				/*
				 * @param[in]	in_card_entity	カードデータ
				 */
				private void _setCharacter(CardEntity in_card_entity)
				{
					chara_info_.setInfomation(in_card_entity);
					chara_info_.gameObject.SetActive(true);

					chara_icon_.setCharacter(in_card_entity);
					IconManager icon_manager = GameSystem.instance.icon_manager;
					chara_icon_.owner = this.gameObject;
					// The icon is tied to this object and its loadCallback is registered with the
					// shared IconManager. The group starts IconManager.download afterwards when
					// asked to.
					icon_manager.addUpdateCallback(chara_icon_.loadCallback);
					
					//テキストデータ
					CardData card_data = in_card_entity.base_;
					// The name comes from the chara_ data; the stats come from the card's base_
					// data.
					name_.text = in_card_entity.chara_.name;
					hp_.text = card_data.hp.ToString();
					atk_.text = card_data.atk.ToString();
					def_.text = card_data.def.ToString();
					rec_.text = card_data.rec.ToString();
					guts_.text = card_data.guts.ToString();
				}

				//! 押した
				private void _down()
				{
					// Turns Update back on and restarts the timer. The group keeps windows
					// disabled until pressed.
					this.enabled = true;
					down_frame_ = 0f;
				}
				
				//! 離した
				private void _up()
				{
					//押したときに、Updateの中で別の状態に変わっても手を離したときにDisableにする
					this.enabled = false;
				}

				//! 位置情報送り
				private void _push()
				{
					// A press lifted before any Update ran leaves down_frame_ at 0 and is dropped.
					// Otherwise the window is sent once, then disabled.
					if(0f < down_frame_)
					{
						Singleton<SettingMain>.instance.characters_window_group.gameObject.SendMessage( "_pushCharacterWindow", this );
						//押されたらもう押さない
						this.enabled = false;
					}
				}
	
				//! オーダー押した
				private void _pushOrder()
				{
					// Order presses are passed on with no timer check.
					Singleton<SettingMain>.instance.characters_window_group.gameObject.SendMessage( "_pushOrder", this );
				}
			}
		}

	}
}
