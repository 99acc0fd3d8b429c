/*
 * Builds and manages the character objects shown on the party field. makeField creates one object
 * per member id, names it "root", parents it under the matching slot and hooks its tk2dUIItem
 * press to the slot's on_down. A press ends in setSelectCharacter, which clones the slot as an
 * inactive ghost at the pointer, greys the original sprite, sends "Change" and unhooks the press
 * events until makeField or setButtonEvent(true) hooks them again. Leader changes write
 * leader_index into SettingMain's main party data, which other setting classes read, and
 * clearField destroys the roots and hides the slots.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ellania.Setting
{
	////////////////////
	// パーティフィールドコントローラークラス.
	////////////////////
	public class PartyField : MonoBehaviour
	{
		////////////////////
		// public
		////////////////////

		/// <summary>
		/// キャラクターリストを取得します.
		/// </summary>
		public List<GameObject> characters_list{
			get{ return characters_list_; }
		}
		/// <summary>
		/// フィールドカメラを取得します.
		/// </summary>
		public Camera field_camera{
			get{ return field_camera_; }
		}
		/// <summary>
		/// 選択された時のゴーストオブジェクトを設定または、取得します.
		/// </summary>
		public GameObject select_ghost_character { set; get; }
		/// <summary>
		/// 選択された時のキャラクターを設定または、取得します.
		/// </summary>
		public GameObject select_character { set; get; }
		/// <summary>
		/// キャラクターのスプライトを設定または、取得します.
		/// </summary>
		public tk2dSprite select_sprite { set; get; }

		/// <summary>
		/// 図示するキャラクターの設定と図示を行います.
		/// </summary>
		public void makeField( PartyData in_party )
		{
			Dictionary<int,AssetBundleInterface> l_asset_bundle = Singleton<SettingMain>.instance.assetbundle_controller.asset_bundles;

			if( in_party.member.Length != characters_list_.Count) {
				Debug.LogWarning("The number of a party and characters_list is different:"+ in_party.member.Length + "!="+ characters_list_.Count);
			}

			for( int ii = 0; ii < in_party.member.Length; ii++ ) {
				GameObject l_character = _getCharacter( in_party.member[ii], l_asset_bundle );
				if( l_character == null ) {
					Debug.LogWarning("l_character == null : 仮データをロード.");
				}

				// The name "root" is what clearField, setButtonEvent and setSelectCharacter look
				// up with FindChild.
				l_character.name = "root";
				Transform l_tr = l_character.transform;
				l_tr.parent = characters_list_[ii].transform;
				l_tr.localPosition = Vector3.zero;
				l_tr.localScale = Vector3.one;

				// colliderをキャラクタートップに調整 (y:45 x0.45).
				BoxCollider2D l_collider = l_character.GetComponent<BoxCollider2D>();
				// For example, a collider 200 high becomes 90 high, centred at (-10, 45).
				l_collider.center = new Vector2(-10, 45);
				Vector2 l_size = l_collider.size;
				l_size.y *= 0.45f;
				l_collider.size = l_size;

				FieldCharacter l_field_character = characters_list_[ii].GetComponent<FieldCharacter>();
				// This activates the slot, which Awake had hidden, unless the id is -1.
				l_field_character.setInstanceId( in_party.member[ii] );

				// Every root gets a tk2dUIItem here so that setButtonEvent(true) below can attach
				// on_down to each one.
				l_character.AddComponent<tk2dUIItem>();
			}

			setButtonEvent( true );
		}
		/// <summary>
		/// フィールドをクリアします.
		/// </summary>
		public void clearField()
		{
			foreach( GameObject l_character_slot in characters_list_ ) {
				FieldCharacter l_character = l_character_slot.GetComponent<FieldCharacter>();
				// The id is reset before the slot is hidden, so lookups by instance id no longer
				// match this slot.
				l_character.setInstanceId( 0 );

				Transform l_root = l_character_slot.transform.FindChild("root");
				if( l_root != null) {
					// Destroy is deferred to the end of the frame, so the object is renamed first
					// to keep FindChild("root") from finding it until then.
					l_root.name = "removed";
					UnityEngine.Object.Destroy (l_root.gameObject);
					l_root = null;
				}
				l_character_slot.SetActive(false);
			}
		}
		/// <summary>
		/// リーダーを設定します.
		/// </summary>
		public void setLeaderIndex( int in_index )
		{
			// All flags are cleared first so that exactly one slot is flagged. in_index must be a
			// valid slot index.
			foreach( GameObject l_character in characters_list_ ) {
				l_character.GetComponent<FieldCharacter>().leader_flag = false;
			}
			characters_list_[in_index].GetComponent<FieldCharacter>().leader_flag = true;
			_setCurrentLeaderIndex( in_index );
		}
		/// <summary>
		/// リーダーのインスタンスIDを指定し、リーダーを設定します.
		/// </summary>
		public void setLeaderInstance( long in_instance_id )
		{
			// The first slot whose id matches becomes leader. If none matches, the leader stays
			// unchanged.
			for( int ii = 0; ii < characters_list_.Count; ii++ ) {
				FieldCharacter l_character = characters_list_[ii].GetComponent<FieldCharacter>();
				if( l_character.instance_id == in_instance_id ) {
					setLeaderIndex( ii );
					break;
				}
			}
		}
		/// <summary>
		/// キャラクターを選択します.
		/// </summary>
		public void setSelectCharacter( long in_instance_id )
		{
			for( int ii = 0; ii < characters_list_.Count; ii++ ) {
				FieldCharacter l_field_char = characters_list_[ii].GetComponent<FieldCharacter>();
				if( l_field_char.instance_id == in_instance_id ) {
					select_character = l_field_char.gameObject;
					select_sprite = select_character.transform.FindChild("root").GetComponentInChildren<tk2dSprite>();

					// The clone copies the whole slot, including its root and its FieldCharacter.
					select_ghost_character = Instantiate( select_character ) as GameObject;
					select_ghost_character.name = "select_ghost";
					select_ghost_character.SetActive( false );	// Destroy後に行われるUpdateのため.

					Transform l_tr = select_ghost_character.transform;
					l_tr.parent = transform_;
					l_tr.localPosition = new Vector3( 0.0f, 0.0f, -2.5f );

					// マウスポインタの座標位置を指定.
					// ゴーストキャラが足元のほうに出る高さ調整.
					Vector3 l_wold_position = field_camera_.ScreenToWorldPoint( new Vector3( Input.mousePosition.x, Input.mousePosition.y, l_tr.position.z - field_camera_.transform.position.z ) );
					l_tr.position = new Vector3( l_wold_position.x, l_wold_position.y - 40.0f, l_tr.position.z );

					// 影を消す
					FieldCharacter l_ghost_character = select_ghost_character.GetComponent<FieldCharacter>();
					l_ghost_character.offInfomationObject();

					// ゴーストの見た目の調整.
					select_sprite.color = Color.gray;

					// 入れ替え開始.
					Singleton<SettingMain>.instance.main_fsm.SendEvent("Change");
					// Unhooked so that further presses cannot start another selection during the
					// swap.
					setButtonEvent( false );
					break;
				}
			}
		}
		// ボタンイベントを切り替えます.
		public void setButtonEvent( bool in_enables )
		{
			// Each true call adds one more on_down handler and each false call removes one. Calls
			// need to pair up for a press to fire once.
			foreach( GameObject l_character in characters_list_ ) {
				Transform l_root = l_character.transform.FindChild("root");
				if( l_root == null ) {
					continue;
				}
				tk2dUIItem l_ui_item = l_root.GetComponent<tk2dUIItem>();
				FieldCharacter l_character_component= l_character.GetComponent<FieldCharacter>();
				if( in_enables ) {
					l_ui_item.OnDown += l_character_component.on_down;
				}else {
					l_ui_item.OnDown -= l_character_component.on_down;
				}
			}
		}


		////////////////////
		// private
		////////////////////
		[SerializeField] private List<GameObject> characters_list_ = new List<GameObject>();
		[SerializeField] private GameObject none_character_;
		[SerializeField] private GameObject guest_character_;
		
		[SerializeField] private Camera field_camera_;

		private Transform transform_;

		private void Awake()
		{
			// Slots start hidden until makeField's setInstanceId shows them.
			transform_ = gameObject.transform;
			foreach( GameObject l_character in characters_list_ ) {
				l_character.SetActive (false);
			}
		}
		// 現在のリーダーインデックスをセットします.
		private void _setCurrentLeaderIndex( int in_index )
		{
			PartyData l_party_data = Singleton<SettingMain>.instance.party_data[Singleton<SettingMain>.instance.main_party_index];
			// Writes straight into the shared main party data, the same object that
			// CharactersWindowGroup and SettingListHolder read.
			l_party_data.leader_index = in_index;
		}

		// インスタンスIDに対応するキャラクターオブジェクトを取得.
		private GameObject _getCharacter( long in_instance_id, Dictionary<int,AssetBundleInterface> in_asset_bundle )
		{
			Debug.Log("id:" + in_instance_id);
			// Id 0 gets the guest prefab, negative ids the empty prefab, and positive ids are
			// looked up as cards.
			if( in_instance_id == 0 ) {
				return Instantiate( guest_character_ ) as GameObject;
			}else if( in_instance_id < 0 ) {
				return Instantiate( none_character_ ) as GameObject;
			}
			
			CardData l_card_data = GameSystem.instance.game_data.getCard( in_instance_id );
			return _createCharacter( l_card_data.base_id, in_asset_bundle );
		}

		// カードオブジェクトを作成します.
		private GameObject _createCharacter( int in_id, Dictionary<int,AssetBundleInterface> in_asset_bundles )
		{
			CharacterBase l_character_base = GameSystem.master_storage.getCharacter( in_id );
			// The character's sd_chara_id is the key into the asset bundle dictionary.
			AssetBundleInterface l_asset_bundle = _getAssetBundle( l_character_base.sd_chara_id, in_asset_bundles );
			UnityEngine.Object l_asset = l_asset_bundle.Load( "prefab" );

			if( l_asset == null ) {
				Debug.LogError("character prefab not found.");
				return null;
			}

			// キャラクターをインスタンス化してカードに配置.
			GameObject l_character = ScriptHelper.InstantiatePrefab( l_asset ) as GameObject;
			l_character.name = l_character.name;

			Transform l_tr = l_character.transform;
			// Parented to the field first; makeField then moves it under its slot.
			l_tr.parent = transform_;
			l_tr.localPosition = Vector3.zero;
			l_tr.localScale = Vector3.one;

			tk2dSpriteAnimator l_sprite_animator = ScriptHelper.GetComponentInChildren<tk2dSpriteAnimator>( l_character.transform );
			if( l_sprite_animator == null ) {
				Debug.LogError("tk2dSpriteAnimator not found.");
				return null;
			}
			l_sprite_animator.enabled = true;
			l_sprite_animator.Play( "idle" );
			return l_character;
		}
		//アセットバンドルを取得します.
		private AssetBundleInterface _getAssetBundle( int in_id, Dictionary<int,AssetBundleInterface> in_asset_bundles )
		{
			// Scans the dictionary and returns the first matching key. It returns null after
			// logging an error when the id is absent.
			foreach( KeyValuePair<int, AssetBundleInterface> l_asset_bundle in in_asset_bundles ) {
				if( l_asset_bundle.Key == in_id ) {
					return l_asset_bundle.Value;
				}
			}
			Debug.LogError("asset bundle list none id : " + in_id );
			return null;
		}
	}

}
