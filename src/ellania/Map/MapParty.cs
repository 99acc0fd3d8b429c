/*
 * Builds and manages the party row on the map screen. makeField instantiates one character figure
 * per party member from the asset bundles and parents each figure under the matching slot object
 * in characters_list_. It also sums member costs into total_party_cost_ and shows that total
 * against max_party_cost_. Each slot carries a PartyCharacter script whose instance_id, leader
 * flag and shadow this class sets, and clearField resets those values and destroys the figures.
 * Pressing a figure reaches setSelectCharacter, which clones the slot as a drag ghost and locks
 * the UI through setButtonEvent(false). makeBan marks members that fail a sortie limit and turns
 * the sortie button off, and leader changes are written back into party_data_list_ at
 * main_party_index_.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ellania.Setting;
using ellania.Tutorial;

namespace ellania.Map
{
	// 戦闘時のMapState左下のMap.prefab/Canvas/Party/Mainに付いているスクリプト
	public class MapParty : MonoBehaviour
	{
		[SerializeField]
		private GameObject main_scene_; // Main.prefab
		[SerializeField]
		private List<GameObject> characters_list_ = new List<GameObject>(); // キャラ(メダル)のオブジェクト設定
		/// <summary>
		/// Instantiated and left inactive by _getCharacter when a member id is -1.
		/// </summary>
		[SerializeField]
		private GameObject empty_character_;
		/// <summary>
		/// Cloned once per built figure by _createElementIcon to carry the character's style icon.
		/// </summary>
		[SerializeField]
		private GameObject element_object_;
		[SerializeField]
		private Camera field_camera_;
		/// <summary>
		/// A single marker, moved by setGuestMarker onto the first slot whose instance_id is 0 and
		/// hidden again by clearField.
		/// </summary>
		[SerializeField]
		private GameObject guest_marker_;
		[SerializeField]
		private QuestItem quest_item_;
		[SerializeField]
		private PartyButtonGroup party_button_group_;
		[SerializeField]
		private NumberSpriteManager party_max_cost_; // 最大コスト
		[SerializeField]
		private NumberSpriteManager party_cost_; // 現在のコスト
		[SerializeField]
		private BoxCollider2D setting_button_; // 設定ボタンコライダー
		[SerializeField]
		private BoxCollider2D sortie_button_; // 出撃ボタンコライダ
		[SerializeField]
		private BoxCollider2D battle_piece_button_; // 強化欠片ボタンコライダ
		[SerializeField]
		private tk2dSprite sortie_button_effect_; // 出撃ボタン光演出
		[SerializeField]
		private PointMoveAnimation party_cost_move_animation_;
		/// <summary>
		/// Layer assigned to every new figure in makeField before ScriptHelper.SetLayerAllChildren
		/// is called on its transform.
		/// </summary>
		[SerializeField]
		private string layer_name_ = "Scroll";
		/// <summary>
		/// These three fields are read only by makeBan: the window scales in while any member is
		/// banned, and its text comes from sortie_limit_data_.
		/// </summary>
		[SerializeField]
		private SortieLimitObjects sortie_limit_objects_;
		[SerializeField]
		private SortieLimitData  sortie_limit_data_;
		[SerializeField]
		private ScaleAnimation   sortie_limit_window_animation_;
		
		/// <summary>
		/// Cached in Awake; it is the first parent of every created figure and the parent of the
		/// drag ghost.
		/// </summary>
		private Transform transform_;
		/// <summary>
		/// Reset at the start of makeField and increased in _getCharacter only for owned cards (ids
		/// other than 0 and -1), so friend and empty slots add no cost.
		/// </summary>
		private int total_party_cost_;
		private int max_party_cost_;
		/// <summary>
		/// Keyed by sd_chara_id; it must hold a bundle for every member's character before
		/// makeField runs, because _getAssetBundle logs an error and returns null for a missing
		/// key.
		/// </summary>
		private Dictionary<int, AssetBundleInterface> asset_bundles_ = new Dictionary<int, AssetBundleInterface>();
		/// <summary>
		/// Selects the party_data_list_ entry that _setCurrentLeaderIndex writes into; both must be
		/// set before setLeaderIndex or setLeaderInstance is called.
		/// </summary>
		private int main_party_index_;
		private PartyData[] party_data_list_;


		public List<GameObject> characters_list
		{
			get { return characters_list_; }
		}

		public Camera field_camera
		{
			get { return field_camera_; }
		}

		public QuestItem quest_item
		{
			get { return quest_item_; }
		}

		public int max_party_cost
		{
			get { return max_party_cost_; }
			set { max_party_cost_ = value; }
		}

		public int main_party_index
		{
			get { return main_party_index_; }
			set { main_party_index_ = value; }
		}

		public PartyData[] party_data_list
		{
			get { return party_data_list_; }
			set { party_data_list_ = value; }
		}

		public Dictionary<int, AssetBundleInterface> asset_bundles
		{
			get { return asset_bundles_; }
			set { asset_bundles_ = value; }
		}

		public PartyButtonGroup party_button_group
		{
			get { return party_button_group_; }
		}

		public BoxCollider2D sortie_button
		{
			get { return sortie_button_; }
		}

		/// <summary>
		/// These three are set together by setSelectCharacter: the pressed slot, an inactive clone
		/// of it used for dragging, and the slot figure's sprite, which is greyed.
		/// </summary>
		public GameObject select_ghost_character { get; set; }

		public GameObject select_character { get; set; }

		public tk2dSprite select_sprite { get; set; }

		// フィールドを作る
		public void makeField(PartyData in_party, FriendData in_friend_data)
		{
			// Member i is built by _getCharacter and parented under characters_list_[i], so the
			// party must not have more members than there are slots; a count mismatch is only
			// logged below.
			Dictionary<int, AssetBundleInterface> asset_bundle = asset_bundles_;
			// Reset here because _getCharacter adds each owned member's cost during the loop.
			total_party_cost_ = 0;

			if (in_party.member.Length != characters_list_.Count)
			{
				Debug.LogWarning("The number of a party and characters_list is different:" +
                                 in_party.member.Length + "!=" + characters_list_.Count);
			}

			for (int character_count = 0; character_count < in_party.member.Length; ++character_count)
			{
				GameObject newCharacter = _getCharacter(in_party.member[character_count], asset_bundle, in_friend_data);
				// Naming the figure "root" is what lets clearField, setButtonEvent and
				// setSelectCharacter find it later with FindChild("root").
				newCharacter.name = "root";
				Transform item_transform = newCharacter.transform;
				item_transform.parent = characters_list_[character_count].transform;
				item_transform.localPosition = new Vector3(0f, -10f);
				item_transform.localScale = Vector3.one;

				// レイヤー変更
				newCharacter.layer = LayerMask.NameToLayer(layer_name_);
				ScriptHelper.SetLayerAllChildren(item_transform);

				// 下記のコリジョンは落とし穴にハマる可能性あり。
				// コリジョンを与えたいオブジェクトに対して、"コリジョンを持つ子要素を持つ"ならNG
				BoxCollider2D boxCollider2D = newCharacter.GetComponent<BoxCollider2D>();
				// The collider moves to (-10, 45) and keeps 45% of its height; for example, a size
				// of (100, 200) becomes (100, 90), which narrows the pressable area of the figure.
				boxCollider2D.center = new Vector2(-10, 45);
				Vector2 colliderSize = boxCollider2D.size;
				colliderSize.y *= 0.45f;
				boxCollider2D.size = colliderSize;

				// The PartyCharacter sits on the slot, not on the figure; it records the member id
				// and whether this index equals the party's leader_index.
				PartyCharacter char_script = characters_list_[character_count].GetComponent<PartyCharacter>();
				char_script.instance_id = in_party.member[character_count];
				char_script.leader_flag = character_count == in_party.leader_index;
				
				// For ids of 0 and above this also turns the ban marker on, and makeBan then sets
				// the real ban state for each slot.
				char_script.setShadowEnable(true);

				// The tk2dUIItem makes the figure pressable, but its OnDown is wired to the slot's
				// on_down only by a later setButtonEvent(true).
				newCharacter.AddComponent<tk2dUIItem>();
			}
			// Both refreshes run after the loop so that total_party_cost_ already includes every
			// member.
			setGuestMarker();
			_setPartyCost();
		}

		// 出撃制限をかける
		public void makeBan(int in_limit_type, int in_select_limit, PartyData in_party)
		{
			// count advances in step with in_party.member, so the state of slot i always reflects
			// member i.
			int ban_count = 0;
			int count = 0;
			foreach (long instance_id in in_party.member)
			{
				PartyCharacter script = characters_list_[count].GetComponent<PartyCharacter>();
				// Ids 0 and -1 have no owned card to look up, so these slots are never banned.
				if (instance_id == 0 ||
				    instance_id == -1)
				{
					script.setBanEnable(false);
					count += 1;
					continue;;
				}

				// The member's base_id is checked against the selected limit, and a false result
				// from checkRaidLimit marks the slot banned.
				int character_id = GameSystem.instance.game_data.getCard(instance_id).base_id;
				if (CardUtility.checkRaidLimit(character_id, in_limit_type, in_select_limit) == false)
				{
					script.setBanEnable(true);
					ban_count += 1;
				}
				else
				{
					script.setBanEnable(false);
				}

				count += 1;
			}

			// 出撃できないキャラクターがいる
			if (0 < ban_count)
			{
				// The open animation is played only when the window is not already at full scale,
				// so repeated calls don't restart it.
				if (sortie_limit_window_animation_.transform.localScale != Vector3.one)
				{
					sortie_limit_window_animation_.play();
				}
				// in_limit_type indexes from 1 and in_select_limit from 0; for example, type 2
				// with select 0 reads limit_def_list_[1].limit_def_list_[0]. The label is that
				// limit's name followed by "のみ".
				sortie_limit_objects_.limit_mesh_.text = 
					sortie_limit_data_.limit_def_list_[in_limit_type - 1].limit_def_list_[in_select_limit].limit_name_ + "のみ";

				sortie_button_.enabled = false;
				_setSortieEnable(false);
			}
			// 出撃できる
			else
			{
				// The reverse animation runs only when the window is not already shrunk to zero.
				if (sortie_limit_window_animation_.transform.localScale != Vector3.zero)
				{
					sortie_limit_window_animation_.reverse();
				}
				sortie_button_.enabled = true;
				_setSortieEnable(true);
			}
		}


		// フィールドを消す
		public void clearField()
		{
			// Every slot returns to id 0 with its shadow and ban marker hidden, and the guest
			// marker is hidden if any slot held id 0 before the reset.
			foreach (GameObject character_slot in characters_list_)
			{
				PartyCharacter char_script = character_slot.GetComponent<PartyCharacter>();
				if (char_script.instance_id == 0)
				{
					guest_marker_.SetActive(false);
				}
				char_script.instance_id = 0;
				char_script.setShadowEnable(false);
				Transform character_transform = character_slot.transform.FindChild("root");
				if (character_transform != null)
				{
					// Destroy takes effect at frame end, so the old "root" is renamed first to
					// keep it from being found within this frame.
					character_transform.name = "removed";
					Destroy(character_transform.gameObject);
					character_transform = null;
				}
			}
		}

		// ゲストマーカー表示
		public void setGuestMarker()
		{
			// Only the first slot with id 0 gets the marker; if no slot has id 0, the marker is
			// left where it was.
			foreach (GameObject character_slot in characters_list_)
			{
				PartyCharacter char_script = character_slot.GetComponent<PartyCharacter>();
				if (char_script.instance_id == 0)
				{
					_setGuestMarkerPosition(character_slot.transform.position);
					break;
				}
			}
		}

		// 選択したキャラを記憶している
		public void setSelectCharacter(long in_instance_id)
		{
			// The first slot whose id matches is selected; with no match, nothing is selected and
			// the UI stays unlocked.
			for (int chara_count = 0; chara_count < characters_list_.Count; ++chara_count)
			{
				PartyCharacter script = characters_list_[chara_count].GetComponent<PartyCharacter>();
				if (script.instance_id == in_instance_id)
				{
					select_character = script.gameObject;
					// The slot must still have its "root" figure here, because the figure's first
					// tk2dSprite is fetched through it and greyed below.
					select_sprite = select_character.transform.FindChild("root").GetComponentInChildren<tk2dSprite>();

					// 押下したキャラクターの中に入る
					select_ghost_character = Instantiate(select_character) as GameObject;
					select_ghost_character.name = "select_ghost";
					select_ghost_character.SetActive(false);
					
					Transform transform = select_ghost_character.transform;
					transform.parent = transform_;
					transform.localPosition = new Vector3(0f, 0f, -3f);
					// The camera-to-ghost z distance is passed to ScreenToWorldPoint so the
					// pointer maps onto the ghost's own plane, and the ghost is then placed 40
					// units below the pointer.
					Vector3 mouse_position = field_camera_.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y,
                                                   transform.position.z - field_camera_.transform.position.z));
					transform.position = new Vector3(mouse_position.x, mouse_position.y - 40, transform.position.z);
					PartyCharacter ghost_script = select_ghost_character.GetComponent<PartyCharacter>();
					// The clone copies the slot's shadow, so that shadow is hidden on the ghost.
					ghost_script.offInfomationObject();
					select_sprite.color = Color.gray;

					// 押され始めたのでUIを操作不能にする
					main_scene_.SendMessage("sendEventParty", "Change");
					
					// Passing true for in_sortie_enable together with false still turns sortie
					// off, because a disable always reaches _setSortieEnable.
					setButtonEvent(false, true);
					break;
				}
			}
		}

		// ボタンのイベントを設定
		public void setButtonEvent(bool in_enabled, bool in_sortie_enable = true)
		{
			// Subscriptions are not checked first, so each true call adds another on_down handler;
			// pairing true and false calls keeps a single handler.
			foreach (GameObject character_slot in characters_list_)
			{
				Transform character_transform = character_slot.transform.FindChild("root");
				if (character_transform == null)
				{
					// キャラ選択されていない(空)
					continue;
				}
				tk2dUIItem charactor_btn = character_transform.GetComponent<tk2dUIItem>();
				PartyCharacter char_script = character_slot.GetComponent<PartyCharacter>();
				if (in_enabled)
				{
					charactor_btn.OnDown += char_script.on_down;
				}
				else
				{
					charactor_btn.OnDown -= char_script.on_down;
				}
			}

			// パーティーに入っているアイコンをボタン化
			party_button_group_.setColliderEnable(in_enabled);

			// 出撃ボタンの有効無効
			if (in_sortie_enable || in_enabled == false)
			{
				// Sortie is left untouched only when enabling with in_sortie_enable set to false,
				// which keeps the button off for a party that makeBan has blocked.
				_setSortieEnable(in_enabled);
			}

			// 設定ボタンの有効無効
			_setSettingEnable(in_enabled);

			// 強化欠片ボタンの有効無効
			_setBattlePieceEnable(in_enabled);

			// パーティ画面 有効無効ボタンのスクロールにも設定を反映させる
			if (quest_item_ != null)
			{
				quest_item_.setMissionInfoColliderEnable(in_enabled);
			}
		}

		// リーダーを変更する
		public void setLeaderIndex(int in_index)
		{
			// Every flag is cleared first so that exactly one slot ends up as leader; in_index
			// must be a valid slot index.
			foreach (GameObject character in characters_list_)
			{
				PartyCharacter script = character.GetComponent<PartyCharacter>();
				script.leader_flag = false;
			}

			characters_list_[in_index].GetComponent<PartyCharacter>().leader_flag = true;

			_setCurrentLeaderIndex(in_index);
		}

		// リーダーのインスタンスIDで設定する
		public void setLeaderInstance(long in_instance_id)
		{
			// Slots are matched in order, and when no slot matches, the leader is left unchanged.
			for (int i = 0; i < characters_list_.Count; ++i)
			{
				var script = characters_list_[i].GetComponent<PartyCharacter>();
				if (script.instance_id == in_instance_id)
				{
					setLeaderIndex(i);
					break;
				}
			}
		}

		// アンダーメニューの初期化
		public void setUnderMenuInit()
		{
			_setUnderMenuInit();
		}

		// Awake
		private void Awake()
		{
			transform_ = gameObject.transform;
		}

		// ゲストマーカーの表示をさせる
		private void _setGuestMarkerPosition(Vector3 in_position)
		{
			guest_marker_.SetActive(true);
			guest_marker_.transform.position = in_position;
		}

		// アンダーメニューの初期化
		private void _setUnderMenuInit()
		{
			// The battle piece button always starts off here; a later setButtonEvent(true) turns
			// it on only if that system is unlocked.
			_setSortieEnable(true);
			_setSettingEnable(true);
			_setBattlePieceEnable(false);
		}

		// 出撃ボタン有効無効
		private void _setSortieEnable(bool in_enabled)
		{
			// The collider, tk2dUIItem and sprite tint change together: the sprite is full white
			// when enabled and 0.7 grey when disabled.
			sortie_button_.enabled = in_enabled;
			var tk2dUIItem = sortie_button_.gameObject.GetComponent<tk2dUIItem>();
			tk2dUIItem.enabled = in_enabled;
			
			var tk2dSprite = sortie_button_.gameObject.GetComponent<tk2dSprite>();
			if (in_enabled)
			{
				tk2dSprite.color = new Color(1.0f, 1.0f, 1.0f);
			}
			else
			{
				
				tk2dSprite.color = new Color(0.7f, 0.7f, 0.7f);
			}
		}

		// 設定ボタンの有効無効
		private void _setSettingEnable(bool in_enabled)
		{
			// チュートリアル中は強制押下無効
			if(TutorialController.isTutorial(TutorialController.sequential_id))
			{
				// While a tutorial is running, the setting button is forced off whatever the
				// caller passed.
				in_enabled = false;
			}

			setting_button_.enabled = in_enabled;
			var tk2dUIItem = setting_button_.gameObject.GetComponent<tk2dUIItem>();
			tk2dUIItem.enabled = in_enabled;

			var tk2dSprite = setting_button_.gameObject.GetComponent<tk2dSprite>();
			if (in_enabled)
			{
				tk2dSprite.color = new Color(1.0f, 1.0f, 1.0f);
				// The sortie button's glow sprite is tinted along with the setting button here,
				// not along with the sortie state.
				sortie_button_effect_.color = new Color(1.0f, 1.0f, 1.0f);
			}
			else
			{
				
				tk2dSprite.color = new Color(0.7f, 0.7f, 0.7f);
				sortie_button_effect_.color = new Color(0.7f, 0.7f, 0.7f);
			}
		}

		// 強化欠片ボタンの有効無効
		private void _setBattlePieceEnable(bool in_enabled)
		{
			// 強化欠片システム解放されていない
			if (GameSystem.instance.game_data.user_data.battlepiece_open == 0)
			{
				// A battlepiece_open value of 0 forces the button off whatever the caller asked
				// for.
				in_enabled = false;
			}

			battle_piece_button_.enabled = in_enabled;
			var tk2dUIItem = battle_piece_button_.gameObject.GetComponent<tk2dUIItem>();
			tk2dUIItem.enabled = in_enabled;

			var tk2dSprite = battle_piece_button_.gameObject.GetComponent<tk2dSprite>();
			if (in_enabled)
			{
				tk2dSprite.color = new Color(1.0f, 1.0f, 1.0f);
			}
			else
			{
				
				tk2dSprite.color = new Color(0.7f, 0.7f, 0.7f);
			}
		}

		// 属しているゲームオブジェクトを作る
		private GameObject _createElementIcon(int in_character_id)
		{
			GameObject element_object = Instantiate(element_object_) as GameObject;
			var script = element_object.GetComponent<PartyCharacterElement>();
			script.setElement(in_character_id);

			return element_object;
		}
		
		// characterのfigureに対するオブジェクトを指定したIdのキャラ画像にして取得する
		private GameObject _getCharacter(long in_instance_id, Dictionary<int, AssetBundleInterface> in_asset_bundle, FriendData in_friend_data)
		{
			GameObject charactor = null;
			// Id -1 gives an inactive empty figure and id 0 builds the figure from
			// in_friend_data's card. Any other id builds from the player's card and adds that
			// card's master cost to total_party_cost_.
			if (in_instance_id == -1)
			{
				charactor = Instantiate(empty_character_) as GameObject;
				// ランク条件を満たして無い場合はダミーの見た目にする
				charactor.SetActive(false);
			}
			else if (in_instance_id == 0)
			{
				Debug.Log("in_friend_data.character_id:" + in_friend_data.card.base_id);
				charactor = _createCharacter(in_friend_data.card.base_id, in_asset_bundle);

				// クラス表示アイコンの生成
				GameObject element_object = _createElementIcon(in_friend_data.card.base_id);
				element_object.transform.parent = charactor.transform;
				element_object.transform.localPosition = Vector3.zero;
			}
			else
			{
				var card = GameSystem.instance.game_data.getCard(in_instance_id);
				charactor = _createCharacter(card.base_id, in_asset_bundle);
				
				// クラス表示アイコンの生成
				GameObject element_object = _createElementIcon(card.base_id);
				element_object.transform.parent = charactor.transform;
				element_object.transform.localPosition = Vector3.zero;

				// パーティコストを算出する
				var base_data = GameSystem.master_storage.getCharacter(card.base_id);
				total_party_cost_ += base_data.cost;
			}

			return charactor;
		}
		
		// IDを渡すと渡したIdに対応したキャラオブジェクトを作る
		private GameObject _createCharacter(int in_id, Dictionary<int, AssetBundleInterface> in_asset_bundles)
		{
			CharacterBase character_base_data = GameSystem.master_storage.getCharacter(in_id);
			// The figure prefab is loaded from the bundle keyed by the character's sd_chara_id; a
			// missing prefab or animator is logged and gives null.
			AssetBundleInterface asset_bundle = _getAssetBundle(character_base_data.sd_chara_id, in_asset_bundles);
			UnityEngine.Object char_prefab = asset_bundle.Load("prefab");
			if (char_prefab == null)
			{
				Debug.LogError("character prefab not found.");
				return null;
			}
			
			GameObject dest_object = ScriptHelper.InstantiatePrefab(char_prefab) as GameObject;
			dest_object.name = dest_object.name;
			Transform trans = dest_object.transform;
			// The figure is parented to this object here, and makeField re-parents it to its slot
			// afterwards.
			trans.parent = transform_;
			trans.localPosition = Vector3.zero;
			trans.localScale = Vector3.one;

			tk2dSpriteAnimator animator = ScriptHelper.GetComponentInChildren<tk2dSpriteAnimator>(dest_object.transform);
			if (animator == null)
			{
				Debug.LogError("tk2dSpriteAnimator not found.");
				return null;
			}
			animator.enabled = true;
			// Only the first tk2dSpriteAnimator in the hierarchy is enabled and set to "idle".
			animator.Play("idle");
			
			return dest_object;
		}

		// アセットバンドルからIdで検索して、該当してるものを返す
		private AssetBundleInterface _getAssetBundle(int in_id, Dictionary<int, AssetBundleInterface> in_asset_bundles)
		{
			// A linear scan of the pairs that returns the bundle whose key equals in_id, or null
			// with an error log if no key matches.
			foreach (KeyValuePair<int, AssetBundleInterface> pair in in_asset_bundles)
			{
				if (pair.Key == in_id)
				{
					return pair.Value;
				}
			}
			Debug.LogError("asset bundle list none id : " + in_id);
			
			return null;
		}

		// フィールドのコストを設定する
		private void _setPartyCost()
		{
			// Both counters read the values that makeField has just computed.
			party_max_cost_.SetNumberSprite(max_party_cost_);
			party_cost_.SetNumberSprite(total_party_cost_);
			
			party_cost_move_animation_.setPoint(1);
		}

		// 現在の選択しているインデックスをパーティデータ側に設定する。
		private void _setCurrentLeaderIndex(int in_index)
		{
			// The leader index is stored in the party_data_list_ entry at main_party_index_.
			var currentData = party_data_list_[main_party_index_];
			currentData.leader_index = in_index;
		}

	}

	/// <summary>
	/// Groups the limit window object and its text mesh into one serialized field.
	/// </summary>
	[System.Serializable]
	public class SortieLimitObjects
	{
		public GameObject sortie_limit_;
		public TextMesh   limit_mesh_;
	}
	
}
