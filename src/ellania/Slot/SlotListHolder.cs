/*
 * Fills the slot screen's character list and marks which characters can use the slot.
 * CreateIconList builds, sorts and spawns the list once, then reassigns every entry's icon
 * callback on each call. Characters without any slot get a masked, untappable icon, party members
 * and other-set cards get a badge, and the rest get none. _pushIconEvent records the tapped icon
 * in SlotMain and fires "Select".
 */
using UnityEngine;

namespace ellania.Slot
{
public class SlotListHolder : CharacterListHolder< SlotMain >
{
	[SerializeField]
	private GameObject party_prefab_;
	[SerializeField]
	private GameObject no_slot_prefab_;
	[SerializeField]
	private GameObject other_set_prefab_;
	[SerializeField]
	private PointMoveAnimation animation_back_;
	[SerializeField]
	private PointMoveAnimation animation_title_;
	 
	public PointMoveAnimation animation_back{
		get{ return animation_back_;}
	}
	
	public PointMoveAnimation animation_title{
		get{ return animation_title_;}
	}
		
	public void CreateIconList( CardData[] in_data ){
		// The list is created only while empty, so later calls just refresh the badges.
		if( character_list.character_list.Count <= 0 ){
			
			character_list.createCharacterList( in_data );
			setSort();
			character_list.startSpawn();
		}
		_setBlockNoSlotCharacters();
	}
	
	public void setCharacter( int in_instance_id ){
	}
	
	protected override void _pushIconEvent( ListCharacterIcon in_icon ){
		Singleton< SlotMain >.instance.playSe( "select" );
		_push( in_icon );
		Singleton< SlotMain >.instance.main_fsm.SendEvent("Select");
	}
	
	private void Start(){
		se_holder_ = Singleton< SlotMain >.instance;
	}
	
	private void _push( ListCharacterIcon in_icon ){
		Singleton< SlotMain >.instance.char_icon = in_icon;
		Singleton< SlotMain >.instance.slot_data_display.slot_data.instance_id = in_icon.card_entity.base_.card_id;
		// Resets the cost choice for the newly chosen character.
		Singleton< SlotMain >.instance.slot_cost_type = slotCostType.None;
	}
	
	private void _setBlockNoSlotCharacters(){
		foreach( ListCharacterData data in character_list_.character_list ){
			bool slot_flg = false;
			int _slot_max = GameSystem.master_storage.getCharacter ( data.card_entity.base_.base_id ).max_slot;
			// A character qualifies only if its master max_slot is above 0 and at least one slot
			// has a type above 0.
			if( _slot_max > 0 ){
				SlotData[] _slot = data.card_entity.base_.slot;
				foreach( SlotData slot_data in _slot ){
					if( slot_data.type > 0 ){
						slot_flg = true;
						break;
					}
				}
			}
			if( !slot_flg ){
				data.setCallback = setNoSlotIconCallback;
			}
			else{
				// Party membership is checked first, so a card matching both gets the party badge.
				bool party_flg = _isParty( data.card_entity );
				if( party_flg ){
					data.setCallback = setPartyTouchIconCallback;
				}
				else if( CardUtility.checkOtherSet(data.card_entity.base_.card_id, true)){
					data.setCallback = setOtherSetIconCallback;
				}
				else {
					data.setCallback = null;
				}
			}
		}
		// Makes the list redraw with the new callbacks.
		character_list_.force_update = true;
	}
	
	/// <summary>
	/// Scans every party's member list for the card id.
	/// </summary>
	private bool _isParty( CardEntity in_entity ){
		foreach( PartyData data in GameSystem.instance.game_data.party_ ){
			foreach( long instance_id in data.member ){
				if( instance_id == in_entity.base_.card_id ){
					return true;
				}
			}
		}
		return false;
	}
	
	private void setPartyTouchIconCallback( ListCharacterIcon in_icon ){
		createAttachIcon( in_icon, party_prefab_, false );
	}
	
	private void setNoSlotIconCallback( ListCharacterIcon in_icon ){
		createAttachIcon( in_icon, no_slot_prefab_, true );
	}
	
	private void setOtherSetIconCallback( ListCharacterIcon in_icon ){
		createAttachIcon( in_icon, other_set_prefab_, false );
	}
	
	private void createAttachIcon( ListCharacterIcon in_icon, GameObject prefab, bool in_mask_flg ){
		in_icon.createAtachObject( prefab );
		in_icon.setMask( in_mask_flg );
		// Masked icons lose their collider and cannot be tapped; party and other-set icons stay
		// tappable.
		in_icon.icon_collider.enabled = !in_mask_flg;
	}
}
}
