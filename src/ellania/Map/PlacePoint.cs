/*
 * Drives one place marker on the map. setPlaceData positions it and tints and enables it from
 * is_open, and for a new open place it hides the icon so the open effect can reveal it later.
 * setQuestInfomation scans quest_data_list_ to set the next-quest marker, the badge count and the
 * event mark. The _playOpenAnim coroutine then reveals the effect, icon, name plate, badge and
 * marker in that order, waiting on each animation. _push records this place in MapMain, copies its
 * quests into the current quest list and sends "PushPlace".
 */
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ellania.Portal;

namespace ellania.Map
{
	// マップ上のplaceのスクリプト
	public class PlacePoint : MonoBehaviour
	{
		[SerializeField]
		private TextMesh name_text_;
		[SerializeField]
		private GameObject name_plate_;
		[SerializeField]
		private GameObject place_icon_;
		[SerializeField]
		private GameObject badge_;
		[SerializeField]
		private GameObject event_;
		[SerializeField]
		private PlacePopupController place_popup_controller_;
		[SerializeField]
		private NextQuestMarkerCtrl next_quest_maker_;
		[SerializeField]
		private BoxCollider2D collider_;
		[SerializeField]
		private GameObject open_eff_;

		private Transform transform_;
		/// <summary>
		/// Filled by other code through the quest_data_list getter; it is read by
		/// setQuestInfomation and copied by _push.
		/// </summary>
		private List<QuestData> quest_data_list_ = new List<QuestData>();
		private PlaceData place_data_;
		private ScaleAnimation name_plate_scale_anim_;
		private ScaleAnimation badge_scale_anim_;

		private int character_quest_count_ = 0;
		private bool is_place_open_;
		private bool is_open_anim_end_ = false;
		private bool is_new_place_ = false;
		private bool is_main_quest_place_ = false; // メインクエストがある場所（次のクエストマーカー表示有無に使う）
		/// <summary>
		/// Ensures the popup offset is added to the marker's local position only once, whether
		/// setQuestInfomation or _playOpenAnim gets there first.
		/// </summary>
		private bool is_next_maker_offset_added_ = false;
		
		public PlaceData place_data { get { return place_data_; } }
		public List<QuestData> quest_data_list { get { return quest_data_list_; } }
		public BoxCollider2D place_collider { get { return collider_; } }
		public bool is_main_quest_place { get { return is_main_quest_place_; } }
		public PlacePopupController place_popup_controller
		{
			get { return place_popup_controller_; }
			set { place_popup_controller_ = value; }
		}
		

		// オープンエフェクトを再生する
		public void playOpenEffect()
		{
			// The flag is false until the coroutine finishes, so callers can poll isOpenAnimEnd.
			is_open_anim_end_ = false;
			StartCoroutine(_playOpenAnim());
		}

		// 必要なデータを設定する
		public void setPlaceData(PlaceData in_data)
		{
			place_data_ = in_data;
			// Only an is_open value of 1 counts as open.
			is_place_open_ = place_data_.is_open == 1;

			setEnables(is_place_open_);
			// The collider is switched off again after setEnables, so even an open place stays
			// unpressable until other code enables it.
			collider_.enabled = false;

			// 今いるPlaceです
			if (in_data.place_id == 99)
			{
				// Place id 99 returns here, before its name, position, badge animation and
				// new-place setup are applied.
				return;
			}

			name_text_.text = place_data_.name;
			transform_.localPosition = new Vector3((float)place_data_.x, (float)place_data_.y, -1);

			badge_scale_anim_ = badge_.gameObject.GetComponent<ScaleAnimation>();

			// マップ移動時に新しい情報を取得したかの情報で演出の有無を指定する
			if (Singleton<MapMain>.instance.is_recovery)
			{
				// While MapMain is recovering, the hidden start for new places is skipped.
				return;
			}

			// 新規地点である場合PlacePointが表示アニメーションを行うように命令を送る
			if (in_data.is_new == 1 && is_place_open_)
			{
				// A new open place starts with its name plate at zero scale and its icon and
				// marker hidden, and _playOpenAnim brings them back.
				name_plate_.transform.localScale = Vector3.zero;
				name_plate_scale_anim_ = name_plate_.GetComponent<ScaleAnimation>();
				name_plate_scale_anim_.enabled = true;

				place_icon_.SetActive(false);
				next_quest_maker_.setEnable(false);
				is_new_place_ = true;
			}
		}

		// クエストのインフォメーションを設定する
		public void setQuestInfomation()
		{
			// The count restarts on each call; for example, two chara quests and one event quest
			// give a badge showing 2.
			character_quest_count_ = 0;
			
			if (is_place_open_ == false)
			{
				return;
			}
			
			foreach (QuestData quest_data in quest_data_list_)
			{
				// メインクエストがある場合
				if (quest_data.type == GameDef.QUEST_TYPE_MAIN)
				{
					// Every main quest reports this place's world position to the field's
					// next-quest info.
					Singleton<MapMain>.instance.field.next_quest_info.setNextQuestPosition(transform_.position);
					if (is_new_place_ == false)
					{
						next_quest_maker_.setEnable(true);
						// The popup offset is added to the position only once.
						if (is_next_maker_offset_added_ == false)
						{
							next_quest_maker_.transform.localPosition += _setNextMakerAddPosition();
							is_next_maker_offset_added_ = true;
						}
					}
					is_main_quest_place_ = true;
				}
				// キャラクエストがある場合
				else if (quest_data.type == GameDef.QUEST_TYPE_CHARA || quest_data.type == GameDef.QUEST_TYPE_CALTAVAN)
				{
					character_quest_count_ += 1;
					// バッジを生成する
					badge_.GetComponent<Portal.Badge>().setBadgeNumber(character_quest_count_);
					// 新規地点である場合バッジの表示を行わない
					if (is_new_place_)
					{
						// The badge stays hidden on a new place, and _playOpenAnim shows it when
						// the count is not zero.
						badge_.SetActive(false);
					}
				}
				// 緊急クエストがある場合
				else if (quest_data.type == GameDef.QUEST_TYPE_EVENT)
				{
					if (is_new_place_ == false)
					{
						event_.SetActive(true);
					}
				}
			}
		}

		// 場所の表示と当たり判定の有効無効を設定する
		public void setEnables(bool in_enables)
		{
			// For place 99 the tint and visibility are skipped and only the collider follows
			// in_enables; closed places are tinted 0.5 grey before being hidden.
			if (place_data_.place_id != 99)
			{
				if (in_enables)
				{
					place_icon_.GetComponent<tk2dSprite>().color = new Color(1.0f, 1.0f, 1.0f);
				}
				else
				{
					place_icon_.GetComponent<tk2dSprite>().color = new Color(0.5f, 0.5f, 0.5f);
				}
				place_icon_.SetActive(in_enables);
				name_plate_.SetActive(in_enables);
			}
			collider_.enabled = in_enables;
		}

		// ポップアップシーンに戻ってきたとき等に、place_iconの表示を行うためのメソッド
		public void setPopupPlaceOpen()
		{
			// Skipped for place 99 and for places whose data is still flagged new, since the open
			// animation reveals those icons.
			if (place_data_.place_id == 99 || place_data_.is_new == 1)
			{
				return;
			}
			place_icon_.SetActive(true);
		}
		
		// オープンエフェクト再生終了したか
		public bool isOpenAnimEnd()
		{
			return is_open_anim_end_;
		}

		// オープンアニメーション
		private IEnumerator _playOpenAnim()
		{
			open_eff_.SetActive(true);
			// The effect shows alone for 0.5 seconds before the icon appears.
			yield return new WaitForSeconds(0.5f);
			place_icon_.SetActive(true);
			_playScalePlaceNamePlate();
			while (true)
			{
				// name_plate_scale_anim_ is assigned only for new open places in setPlaceData, so
				// this wait needs that path to have run.
				if (name_plate_scale_anim_.isEnd())
				{
					break;
				}
				yield return null;
			}

			yield return null;
			
			// The badge animates only when setQuestInfomation counted at least one character
			// quest.
			if (character_quest_count_ != 0)
			{
				_playScaleBadge();
				// バッジのアニメーション終了を待つ
				while (true)
				{
					if (badge_scale_anim_.isEnd())
					{
						break;
					}
					yield return null;
				}
			}

			yield return null;
			
			// メインクエストがある場合次のクエストマーカーを設定する
			if (is_main_quest_place_)
			{
				next_quest_maker_.setEnable(true);
				if (is_next_maker_offset_added_ == false)
				{
					next_quest_maker_.transform.localPosition += _setNextMakerAddPosition();
					is_next_maker_offset_added_ = true;
				}

				// マーカーのアルファアニメーションが終わるまで待つ
				while (true)
				{
					// The marker's rise starts only after all of its fades have ended.
					if (next_quest_maker_.isAlphaAnimEnd())
					{
						next_quest_maker_.playMakerAnim();
						break;
					}
					yield return null;
				}
			}
			
			yield return null;

			is_open_anim_end_ = true;
			// Clearing is_new_place_ lets later setQuestInfomation calls show the marker and event
			// mark directly.
			is_new_place_ = false;
			yield return null;
		}



		// Awake
		private void Awake()
		{
			transform_ = transform;
		}

		// 場所のプレートを表示する
		private void _playScalePlaceNamePlate()
		{
			name_plate_scale_anim_.play();
		}

		// バッジを表示する
		private void _playScaleBadge()
		{
			badge_.SetActive(true);
			badge_scale_anim_.play();
		}

		private void _push()
		{
			Singleton<MapMain>.instance.playSe("select");
			Singleton<MapMain>.instance.field.current_place_point = this;
			// The player's place id is updated for every place except the field's extra quest
			// place.
			if (place_data_.place_id != Singleton<MapMain>.instance.field.extra_quest_place_id)
			{
				GameSystem.instance.game_data.player_place_id_ = place_data_.place_id;
			}

			// The current quest list is replaced by this place's quests, not appended to.
			if (Singleton<MapMain>.instance.quest_list.current_quest_data_list.Count != 0)
			{
				Singleton<MapMain>.instance.quest_list.current_quest_data_list.Clear();   
			}
			Singleton<MapMain>.instance.quest_list.current_quest_data_list.AddRange(quest_data_list_);
			Singleton<MapMain>.instance.main_fsm.SendEvent("PushPlace");
		}

		// ネクストマーカーのポジション加算値を返す
		private Vector3 _setNextMakerAddPosition()
		{
			// Returns an offset of 160 upward when this place has any popup, and zero otherwise.
			if (0 < place_popup_controller_.place_popup_object_list.Count)
			{
				return new Vector3(0f, 160, 0f);
			}
			
			return Vector3.zero;
		}

	}
}
