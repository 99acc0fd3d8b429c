/*
 * Builds and manages the on-screen party. makeField instantiates one character per party member
 * under the matching slot, names it "root" and stores the member's instance id on the slot's
 * FieldCharacter, then resetField applies order, AI and icon depths for the current tab. Leader,
 * selection and tap handling find slots by that stored id and by the "root" child, so makeField
 * must run before them, and clearField undoes its work. The party data, tab index, asset bundles
 * and main FSM are read from the SettingMain singleton.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ellania.Tournament.Setting
{
	public class PartyField : MonoBehaviour
	{
		[SerializeField]
		private GameObject					none_character_;				//プレイヤーがいないフィールド用
		[SerializeField]
		private GameObject					guest_character_;				//募集用フィールド
		[SerializeField]	
		private List<GameObject>			characters_list_ = new List<GameObject>();
		[SerializeField]
		private Camera						field_camera_;
		private Transform					transform_;

		public List<GameObject> characters_list{ get { return characters_list_; } }
		public Camera field_camera{ get { return field_camera_; } }
		public GameObject select_ghost_character{ get; set; }
		public GameObject select_character{ get; set; }
		public tk2dSprite select_sprite{ get; set; }
		
		public void makeField( TournamentPartyData in_party )
		{
			Dictionary<int, AssetBundleInterface> asset_bundle = Singleton<SettingMain>.instance.assetbundle_controller.asset_bundles;

			if(in_party.member.Length != characters_list_.Count){
				Debug.LogWarning("The number of a party and characters_list is different:" + in_party.member.Length + "!=" + characters_list_.Count );
			}

			//キャラクター描写
			for (int index = 0; index < in_party.member.Length; ++index) {
				
				// Id 0 gives a guest prefab, a negative id gives an empty-slot prefab, and a
				// positive id gives the card's character from its asset bundle.
				GameObject l_character = _getCharacter(in_party.member[index], asset_bundle );
				if (l_character == null) {
					Debug.LogWarning ("l_character == null : 仮データをロード.");
				}
				// The name "root" is what clearField, setButtonEvent and setSelectCharacter search
				// for with FindChild.
				l_character.name = "root";

				Transform	l_transform = l_character.transform;
				// The slot replaces any parent set during creation, and the character is reset to
				// the slot's origin at unit scale.
				l_transform.parent = characters_list_[index].transform;
				l_transform.localPosition = Vector3.zero;
				l_transform.localScale = Vector3.one;

				BoxCollider2D l_collider = l_character.GetComponent<BoxCollider2D> ();
				// The collider keeps its width, moves its center to (-10, 45) and shrinks to 45%
				// of the prefab's height, e.g. a height of 200 becomes 90.
				l_collider.center = new Vector2 (-10, 45);
				Vector2 l_collider_size = l_collider.size;
				l_collider_size.y *= 0.45f;
				l_collider.size = l_collider_size;

				FieldCharacter l_field_character = characters_list_ [index].GetComponent<FieldCharacter> ();
				// The stored id is what resetField and the leader and selection lookups compare
				// against.
				l_field_character.setInstanceId (in_party.member[index]);

				// setButtonEvent later hooks the slot's on_down handler to this added tk2dUIItem.
				l_character.AddComponent<tk2dUIItem>();
			}
			resetField (in_party);
		}

		public void resetField( TournamentPartyData in_party )
		{
			if(in_party.member.Length != characters_list_.Count){
				Debug.LogWarning("The number of a party and characters_list is different:" + in_party.member.Length + "!=" + characters_list_.Count );
			}

			// Tapping characters is enabled only while the Setting tab is open.
			bool	is_enable_collider = (Singleton<SettingMain>.instance.tab_index == SettingDef.TabID.Setting);
			int index = 0;
			foreach (GameObject l_character_slot in characters_list_) {
				FieldCharacter l_field_character = l_character_slot.GetComponent<FieldCharacter>();
				// Order and AI are applied only to slots holding a real card, and in_party.order
				// and in_party.ai are indexed by slot position, so they need at least as many
				// entries as characters_list_.
				if (0 < l_field_character.instance_id) {
					l_field_character.setOrder (in_party.order[index]);
					l_field_character.setAI (in_party.ai [index]);
				}

				// The order icon comes forward to z -2.1 on the Order tab and sits at -0.1
				// otherwise. The AI icon below does the same with -10.1 on the AI tab.
				Vector3	l_localPosition = l_field_character.order_icon.transform.localPosition;
				l_field_character.order_icon.transform.localPosition
					= new Vector3( 
						l_localPosition.x, 
						l_localPosition.y,
						( Singleton<SettingMain>.instance.tab_index == SettingDef.TabID.Order ? -2.1f : -0.1f ) );

				l_localPosition = l_field_character.ai_icon.transform.localPosition;
				l_field_character.ai_icon.transform.localPosition
					= new Vector3( 
						l_localPosition.x, 
						l_localPosition.y,
						( Singleton<SettingMain>.instance.tab_index == SettingDef.TabID.AI ? -10.1f : -0.1f ) );

				// Integer division puts slots 2 and 3 at y -10 and every other slot at y 0, e.g. 3
				// / 2 = 1 but 4 / 2 = 2.
				l_localPosition = l_field_character.icon_root.localPosition;
				l_field_character.icon_root.localPosition
					= new Vector3(
						l_localPosition.x,
						(index / 2 == 1 ? -10f : 0),
						l_localPosition.z );

				++index;
			}
			// Slot taps are subscribed on the Setting tab and unsubscribed on any other tab.
			setButtonEvent (is_enable_collider);
		}

		public void clearField()
		{
			// Each slot gets id 0, loses its "root" character and is hidden.
			foreach(GameObject character_slot in characters_list_ ){
				character_slot.GetComponent<FieldCharacter>().setInstanceId( 0 );
				Transform root = character_slot.transform.FindChild("root");
				if( root != null){
					// Unity destroys the object only at the end of the frame, so renaming it first
					// stops a FindChild("root") in the same frame from still finding it.
					root.name = "removed";
					Object.Destroy(root.gameObject);
					root = null;
				}
				character_slot.SetActive(false);
			}
		}

		// リーダー先頭のindexを設定
		public void setLeaderIndex( int in_index )
		{
			// A negative index leaves every leader flag and the party data unchanged.
			if( in_index < 0 ){
				// 設定しないで返す
				return;
			}

			// 他のリーダー設定を解除
			foreach(GameObject character_slot in characters_list_ ){
				// Clearing every flag first leaves exactly one slot flagged as leader.
				character_slot.GetComponent<FieldCharacter>().leader_flag = false;
			}

			// 指定キャラをリーダー設定
			characters_list_[in_index].GetComponent<FieldCharacter>().leader_flag = true;
			// The same index is also written to the shared party data so it matches the flags.
			_setCurrentLeaderIndex( in_index );
		}

		/// <summary>
		/// Makes the first slot whose stored id equals in_instance_id the leader. If no slot
		/// matches, nothing changes.
		/// </summary>
		public void setLeaderInstance( long in_instance_id )
		{
			for(int i=0; i < characters_list_.Count; ++i ){
				FieldCharacter character = characters_list_[i].GetComponent<FieldCharacter>();
				if( character.instance_id == in_instance_id ){
					setLeaderIndex(i);
					break;
				}
			}
		}

		/// <summary>
		/// Starts a drag of the slot holding in_instance_id. A hidden clone of the slot follows the
		/// pointer, and the original sprite is grayed. If no slot matches, nothing happens.
		/// </summary>
		public void setSelectCharacter( long in_instance_id )
		{
			for(int i=0; i < characters_list_.Count; ++i ){
				FieldCharacter character = characters_list_[i].GetComponent<FieldCharacter>();

				if( character.instance_id == in_instance_id ){
					// 選択
					select_character = character.gameObject;
					select_sprite = select_character.transform.FindChild("root").GetComponentInChildren<tk2dSprite>();
					// The ghost is a clone of the whole slot, kept inactive, parented to this
					// field and placed at local z -2.5.
					select_ghost_character = Instantiate(select_character) as GameObject ;
					select_ghost_character.name = "select_ghost";
					select_ghost_character.SetActive(false);
					Transform	l_transform = select_ghost_character.transform;
					l_transform.parent = transform_;
					l_transform.localPosition = new Vector3( 0.0f, 0.0f, -2.5f );
					// The depth passed to ScreenToWorldPoint is the ghost's z distance from the
					// camera, so the converted point lies on the ghost's plane. The ghost is then
					// placed 40 units below the pointer.
					Vector3	l_pos = field_camera_.ScreenToWorldPoint( new Vector3( Input.mousePosition.x, Input.mousePosition.y, l_transform.position.z - field_camera_.transform.position.z ) );
					l_transform.position
						= new Vector3( 
							l_pos.x, 
							l_pos.y - 40.0f, 
							l_transform.position.z );
					FieldCharacter l_field_character = select_ghost_character.GetComponent<FieldCharacter>();
					l_field_character.offInfomationObject();

					select_sprite.color = Color.gray;

					// The FSM moves on with "Change", and every slot's tap handler is removed.
					Singleton<SettingMain>.instance.main_fsm.SendEvent("Change");
					setButtonEvent (false);
					break;
				}
			}
		}

		/// <summary>
		/// Returns the FieldCharacter of slot in_member_index, which must be a valid index into
		/// characters_list_.
		/// </summary>
		public FieldCharacter getCharacter( int in_member_index )
		{
			GameObject		character = characters_list_[in_member_index];
			FieldCharacter	fieldcharacter = character.GetComponent<FieldCharacter>();
			return fieldcharacter;
		}
		
		/// <summary>
		/// Adds or removes each slot's on_down handler on its root's tk2dUIItem. Slots with no
		/// "root" child, such as those emptied by clearField, are skipped.
		/// </summary>
		public void setButtonEvent( bool in_enables )
		{
			foreach(GameObject character_slot in characters_list_ ){
				Transform root = character_slot.transform.FindChild("root");
				if(root == null){
					continue;
				}
				tk2dUIItem	ui_item = root.GetComponent<tk2dUIItem>();
				FieldCharacter	l_field_character = character_slot.GetComponent<FieldCharacter>();
				if( in_enables ){
					ui_item.OnDown += l_field_character.on_down;
				}
				else{
					ui_item.OnDown -= l_field_character.on_down;
				}
			}
		}

		/* -- -- -- -- -- */
		/*   実装関数    */
		/* -- -- -- -- -- */

		private void Awake()
		{
			// Caches the transform used as parent for created characters and the drag ghost, and
			// hides every slot at start.
			transform_ = gameObject.transform;
			foreach(GameObject character_slot in characters_list_ ){
				character_slot.SetActive(false);
			}
		}

		private void _setCurrentLeaderIndex( int in_index )
		{
			// Writes the leader index into the party data held by SettingMain.
			TournamentPartyData l_party = Singleton<SettingMain>.instance.party_data;
			l_party.leader_index = in_index;
		}

		private GameObject _getCharacter( long in_instance_id ,Dictionary< int, AssetBundleInterface > in_asset_bundle )
		{
			Debug.Log ("id:" + in_instance_id);
			if( in_instance_id == 0 ){
				return Instantiate(guest_character_) as GameObject ;
			}
			if( in_instance_id < 0 ){
				return Instantiate(none_character_) as GameObject ;
			}
			// A positive id is looked up as an owned card, and the card's base id selects the
			// master character.
			CardData l_card_data = GameSystem.instance.game_data.getCard( in_instance_id );
			return _createCharacter( l_card_data.base_id , in_asset_bundle );
		}

		private GameObject	_createCharacter( int in_id, Dictionary< int, AssetBundleInterface > in_asset_bundles )
		{
			CharacterBase chara_base	= GameSystem.master_storage.getCharacter( in_id );
			// The character's sd_chara_id selects which loaded asset bundle holds its prefab.
			AssetBundleInterface assetbundle = _getAssetBundle( chara_base.sd_chara_id, in_asset_bundles );
			Object prefab = assetbundle.Load("prefab");
			if (prefab == null) {
				Debug.LogError( "character prefab not found." );
				return null;
			}
			GameObject		character_object	= ScriptHelper.InstantiatePrefab(prefab) as GameObject;
			character_object.name = character_object.name;
			
			Transform		character_transform	= character_object.transform;
			character_transform.parent = transform_;
			character_transform.localPosition	= Vector3.zero;
			character_transform.localScale		= Vector3.one;
			
			tk2dSpriteAnimator animator			= ScriptHelper.GetComponentInChildren<tk2dSpriteAnimator>( character_object.transform );
			if( animator == null ){
				Debug.LogError( "tk2dSpriteAnimator not found." );
				return null;
			}
				
			animator.enabled = true;
			// The character starts on its "idle" animation.
			animator.Play("idle");
			return character_object;
		}

		//IDからアセットバンドル取得
		private AssetBundleInterface _getAssetBundle( int in_id, Dictionary< int, AssetBundleInterface > in_asset_bundles )
		{
			// Does a linear scan of the dictionary for a key equal to in_id. It logs an error and
			// returns null when no key matches.
			foreach (KeyValuePair< int, AssetBundleInterface > pair in in_asset_bundles) {
				if( pair.Key == in_id ){
					return pair.Value;
				}
			}
			Debug.LogError( "asset bundle list none id : " + in_id );
			return null;
		}
	}
}
