/*
 * Shows one character's details on the slot screen: stats, friendship level and gauge, rarity,
 * cost, card art and as many FreeAbilitySlots as the master max_slot. setCharacter fills all of
 * this and records the card id both in instance_id and in the display's shared SlotSendData.
 * setAbility later redraws a single slot after a lottery. Every slot is owned by this GameObject,
 * so FreeAbilitySlot._push reaches _pushAbilityIcon, which stores the slot index and moves both
 * FSMs on.
 */
using UnityEngine;
using System.Collections.Generic;
using ellania.Map;
using ellania.Slot;

namespace ellania.Slot
{
public class SlotCharacterWindow : MonoBehaviour
{
	[SerializeField]
	
	private CardObject card_object_;
	[SerializeField]
	private List<GameObject> attr_icon_list_;
	[SerializeField]
	private NumberSpriteManager cost_num_;
	[SerializeField]
	private GameObject[] rare_;
	[SerializeField]
	private PlayerController player_controller_;
	[SerializeField]
	private TextMesh friend_lv_num_;
	[SerializeField]
	private TextMesh friend_exp_num_;
	[SerializeField]
	private TextMesh friend_exp_max_num_;
	[SerializeField]
	private tk2dUIProgressBar friend_exp_gauge_;
	[SerializeField]
	private TextMesh lv_num_;
	[SerializeField]
	private TextMesh lv_max_num_;
	[SerializeField]
	private TextMesh hp_num_;
	[SerializeField]
	private TextMesh atk_num_;
	[SerializeField]
	private TextMesh def_num_;
	[SerializeField]
	private TextMesh rec_num_;
	[SerializeField]
	private TextMesh guts_num_;
	[SerializeField]
	private GameObject friend_lv_open_;

	/// <summary>
	/// SlotCardLoadState compares this with the selected card id to skip reloading; dispose sets it
	/// to -1, which forces the next load.
	/// </summary>
	private long instance_id_;
	private List< FreeAbilitySlot > attr_slot_list_ = new List< FreeAbilitySlot >();
	public long instance_id{
		get{ return instance_id_; }
	}
	
	/// <summary>
	/// Polled by SlotCardLoadState until card_object_ reports its art loaded.
	/// </summary>
	public bool isLoadCard(){
		return card_object_.is_load;
	}
	
	public void setCharacter( CardEntity in_icon ){
		Singleton< SlotMain >.instance.slot_data_display.slot_data.instance_id = in_icon.base_.card_id;
		instance_id_ = in_icon.base_.card_id;
		_setCharacterProcess( in_icon );
	}
	
	public void setAbility( CardEntity in_icon, int in_index ){
		CardData card_data = in_icon.base_;
		_setSlotUpdate( card_data, in_index );
	}
	
	public void setButtonEnable( bool in_flg ){
		foreach( FreeAbilitySlot icon in attr_slot_list_ ){
			icon.setEnable( in_flg );
			icon.setCursor ( false );
		}
	}
	
	/// <summary>
	/// card_object_ is disposed only if it had loaded.
	/// </summary>
	public void dispose(){
		player_controller_.dispose( true );
		if( card_object_.is_load ){
			card_object_.Dispose();
		}
		instance_id_ = -1;
	}
	
	private void _setSlotPosition( CardData in_card, int in_slot_max ){
		foreach( GameObject obj in attr_icon_list_ ){
			obj.SetActive( false );
		}
		// The script list is built only once, from attr_icon_list_ in the same order, so index i
		// of both lists is the same slot.
		if( attr_slot_list_.Count <= 0 ){
			foreach( GameObject obj in attr_icon_list_ ){
				FreeAbilitySlot script = obj.GetComponent< FreeAbilitySlot >();
				attr_slot_list_.Add( script );
			}
		}
		// in_slot_max must not exceed either list or in_card.slot. Slots start with their
		// colliders off until setButtonEnable turns them on.
		for( int i = 0; i < in_slot_max; i++ ){
			attr_icon_list_[ i ].SetActive( true );
			attr_slot_list_[ i ].setType( in_card.slot[ i ].type );
			attr_slot_list_[ i ].owner = gameObject;
			attr_slot_list_[ i ].setSlotNumber( i );
			attr_slot_list_[ i ].setEnable( false );
			_slotNameType( attr_slot_list_[ i ], in_card, i );
		}
	}
	
	private void _setCharacterProcess( CardEntity in_icon ){
		CharacterBase chara_data = GameSystem.master_storage.getCharacter ( in_icon.chara_.base_id );
		CardData card_data = in_icon.base_;
		
		player_controller_.setCharacter( chara_data.base_id );
		
		string nn = string.Empty;
		friend_lv_num_.text = card_data.friendship_level.ToString(nn);
		friend_exp_num_.text = card_data.friendship_exp.ToString();
		friend_exp_max_num_.text = card_data.friendship_next_exp.ToString();
		
		
		
		
		lv_num_.text = card_data.level.ToString(nn);
		lv_max_num_.text = chara_data.max_level.ToString(nn);
		hp_num_.text = card_data.hp.ToString();
		atk_num_.text = card_data.atk.ToString();
		def_num_.text = card_data.def.ToString();
		rec_num_.text = card_data.rec.ToString();
		guts_num_.text = card_data.guts.ToString();
		
		// For example, 30 exp out of 120 needed fills the gauge to 0.25.
		friend_exp_gauge_.Value = (float)card_data.friendship_exp / (float)card_data.friendship_next_exp;
		
		// Shown only at friendship level 2 or 4 while no ability has been opened.
		friend_lv_open_.SetActive( ( card_data.friendship_level == 2 || card_data.friendship_level == 4 ) && card_data.open_ability_num == 0 );
		card_object_.load( chara_data.base_id );
			
		//------------スロット設定
		int _slot_max = chara_data.max_slot;
		_setSlotPosition( card_data, _slot_max );
		
		//------------レアリティ設定
		int _rarity = chara_data.rarity;
		for( int i = 0; i < rare_.Length; i++ ){
			// With rarity 3, the first three rare_ objects are shown and the rest are hidden.
			rare_[i].SetActive( ( i < _rarity ) );
		}
		//------------cost数値表示
		int _cost = chara_data.cost;
		cost_num_.SetNumberSprite( _cost );
	}
	
	private void _pushAbilityIcon( FreeAbilitySlot in_data ){
		
		SlotMain slot_main = Singleton< SlotMain >.instance;
		slot_main.playSe( "select" );
		slot_main.main_fsm.SendEvent("Select");
		SlotCharaDataDisplay display = slot_main.slot_data_display;
		// The tapped slot's index goes into the shared SlotSendData before "ChooseSingleSlot" is
		// sent.
		display.slot_data.single_number = in_data.slot_number;
		display.fsm_.SendEvent("ChooseSingleSlot");
	}
	
	private void _setSlotUpdate( CardData in_card, int in_index ){
		_slotNameType( attr_slot_list_[ in_index ], in_card, in_index );
		attr_slot_list_[in_index].setType( in_card.slot[ in_index ].type );
		attr_slot_list_[in_index].setEnable( false );
	}
	
	private void _slotNameType( FreeAbilitySlot in_object, CardData in_card, int in_slot_index ){
		long inst_id = in_card.slot[ in_slot_index ].card_id;
		// A slot card id above 0 means the slot holds a card; 0 or less shows the slot as free.
		if( inst_id > 0 ){
			int ability_id = in_card.slot[ in_slot_index ].ability.ability_id;
			in_object.setItem( ability_id, in_card, in_slot_index );
		}
		else{
			in_object.setFree();
		}
	}
}
}
