/*
 * Displays one ability slot of a character: an empty or filled frame, a type sprite and, when
 * filled, the ability name, an icon and, for character cards, a rarity number and star.
 * SlotCharacterWindow sets the owner, number and contents, and _push sends the slot back to that
 * owner by SendMessage "_pushAbilityIcon". On Awake each slot also builds its own lottery effects:
 * a hidden slot bar wired to a SlotBarEventListener and one hidden particle object per prefab,
 * which SlotMain and SlotBarEventListener later switch on.
 */
using UnityEngine;
using System.Collections.Generic;
using ellania.Slot;

namespace ellania.Slot
{
public class FreeAbilitySlot : MonoBehaviour
{
	[SerializeField]
	private BoxCollider2D icon_collider_;
	[SerializeField]
	private tk2dSprite base_sprite_;
	[SerializeField]
	private tk2dSprite type_sprite_;
	[SerializeField]
	private string type_sprite_name_;
	[SerializeField]
	private GameObject cursor_;
	[SerializeField]
	private ItemIcon item_icon_;
	[SerializeField]
	private TextMesh ability_name_;
	[SerializeField]
	private tk2dSprite rarity_number_;
	[SerializeField]
	private tk2dSprite star_;
	[SerializeField]
	private GameObject effect_parent_;
	[SerializeField]
	private GameObject ui_slot_00_;
	private GameObject slot_bar_;
	 
	[SerializeField]
	private List<GameObject> ui_slot_par_list_ = new List<GameObject>();
	/// <summary>
	/// Stays -1 until the owning window calls setSlotNumber.
	/// </summary>
	private int slot_number_ = -1;
	private List<GameObject> effect_list_ = new List<GameObject>();
	
	public GameObject owner{get; set;}
	public int slot_number{ get{ return slot_number_ ;} }
	public GameObject slot_bar{ get{ return slot_bar_ ;} }
	public List<GameObject> effect_list{get{ return effect_list_ ;}} 
	
	
	public void setSlotNumber( int in_number ){
		slot_number_ = in_number;
	}
	
	/// <summary>
	/// Type 0 falls back to sprite 1, so type 3 shows type_sprite_name_ + "3" and type 0 shows
	/// type_sprite_name_ + "1".
	/// </summary>
	public void setType( int in_type ){
		if( in_type == 0 ){
			in_type = 1;
		}
		type_sprite_.SetSprite( type_sprite_name_ + in_type );
	}
	
	public void setItem(int ability_id, CardData card_data, int in_slot_index ){
		// The "00" frame marks a filled slot, and setFree switches to "01".
		base_sprite_.SetSprite( "detail_list_ability_00" );
		_setItem ( ability_id, card_data, in_slot_index );
	}
	
	public void setFree(){
		base_sprite_.SetSprite( "detail_list_ability_01" );
		if( ability_name_ != null ){
			ability_name_.gameObject.SetActive( false );
		}
		if( item_icon_ != null ){
			item_icon_.gameObject.SetActive( false );
		}
		if( rarity_number_ != null ){
			rarity_number_.gameObject.SetActive( false );
			star_.gameObject.SetActive( false );
		}
	}
	
	public void setCursor( bool in_active ){
		cursor_.SetActive( in_active );
	}
	
	public void setEnable( bool in_enabled ){
		icon_collider_.enabled = in_enabled;
	}
	
	/// <summary>
	/// The owner has to be set first, which SlotCharacterWindow does when it lays out the slots.
	/// Without it only a warning is logged and no cursor is shown.
	/// </summary>
	private void _push(){
		if( owner != null ){
			setCursor( true );
			owner.SendMessage("_pushAbilityIcon", this);
		}
		else{
			Debug.LogWarning( "owner not found..." );
		}
	}
	
	private void _setItem(int ability_id, CardData card_data, int in_slot_index ){
		// If the ability id is unknown, nothing is updated and the slot keeps what it showed
		// before.
		AbilityBase ab_data_ = GameSystem.master_storage.getAbility( ability_id );
		if( ab_data_ != null ){
			if( ability_name_ != null ){
				ability_name_.text = ab_data_.name;
				ability_name_.gameObject.SetActive( true );
			}
		
			// The card is looked up by the card id stored in the slot, not by the ability id.
			CardData _card = GameSystem.instance.game_data.getCard( card_data.slot[in_slot_index].card_id );
			PrizeData pr = new PrizeData();
			// A character card is shown as a character icon (base_id); any other card as an ability
			// icon (ability_id).
			pr.type = _card.card_type == GameDef.CARD_TYPE_CHARACTER ? GameDef.PRIZE_TYPE_CHARACTER : GameDef.PRIZE_TYPE_ABILITY;
			pr.id = _card.card_type == GameDef.CARD_TYPE_CHARACTER ? _card.base_id : ability_id;
			item_icon_.setItem( pr );
			if( _card.card_type == GameDef.CARD_TYPE_CHARACTER ){
				IconManager manager = GameSystem.instance.icon_manager;
				manager.addUpdateCallback( new System.Action < tk2dSpriteCollectionData>( item_icon_.loadCallback ) );
			}
			item_icon_.gameObject.SetActive( true );
			
			if( rarity_number_ != null ){
				if( _card.card_type == GameDef.CARD_TYPE_CHARACTER ){
					rarity_number_.gameObject.SetActive( true );
					star_.gameObject.SetActive( true );
					CharacterBase cb_data_ = GameSystem.master_storage.getCharacter( _card.base_id );
					if( cb_data_ != null ){
						// For example, rarity 4 selects "system_italic_number4".
						rarity_number_.SetSprite( "system_italic_number" + cb_data_.rarity );
					}
				}else{
					rarity_number_.gameObject.SetActive( false );
					star_.gameObject.SetActive( false );
				}
			}
		}
	}
	
	/// <summary>
	/// Instantiates the bar prefab under effect_parent_ and gives its first child's
	/// SlotBarEventListener this slot, which it needs for slot_number, effect_list and slot_bar.
	/// </summary>
	private void createEffect(){
		Transform t = effect_parent_.transform;
		slot_bar_ = Instantiate(ui_slot_00_) as GameObject;
		slot_bar_.transform.parent = t;
		slot_bar_.transform.localPosition = new Vector3( -6.0f, 0.0f, 0.0f);
		SlotBarEventListener event_listener = slot_bar_.transform.GetChild(0).GetComponent< SlotBarEventListener >();
		event_listener.setFreeAbilitySlot( this );
		
		// Bars start hidden; SlotMain.createSlotAllEffect or createSlotEffect shows them.
		slot_bar.SetActive(false );
		// Particles keep the prefab order, and SlotBarEventListener picks one by slot type, with
		// type 1 at index 0.
		foreach( GameObject particle in ui_slot_par_list_ ){
			GameObject par_instance = Instantiate(particle) as GameObject;
			par_instance.transform.parent = t;
			par_instance.transform.localPosition = new Vector3( -90.0f, 0.0f, -1.0f);
			par_instance.SetActive( false );
			effect_list_.Add( par_instance );
		}
	}
	
	private void Awake()
	{
		createEffect();
	}
}
}
