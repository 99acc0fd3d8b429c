/*
 * Runs one slot bar through a lottery. The start step plays a closing jingle. The cover step hides
 * the particles, reads the new slot type and redraws that slot in the character window. The open
 * step lights the matching particle and counts the bar as finished.
 */
using UnityEngine;
using ellania.Slot;

namespace ellania.Slot
{
public class SlotBarEventListener : MonoBehaviour
{
	private FreeAbilitySlot free_ability_slot_;
	private SlotMain slot_main_;
	private int slot_type_;
	
	private bool se_timing_flg_;
	private float timer_;
	private float all_cover_delay_ = 0.6f;
	public void setFreeAbilitySlot( FreeAbilitySlot in_free_ability_slot ){
		free_ability_slot_ = in_free_ability_slot;
	}
	
	/// <summary>
	/// This has to run before the other two steps, because they use slot_main_, which is set here.
	/// </summary>
	private void _slotBarStart(){
		slot_main_ =  Singleton< SlotMain >.instance;
		slot_main_.playSe( "jingle_slotl_close" );
		se_timing_flg_ = false;
		timer_ = 0.0f;
	}
	
	private void _slotBarAllCover(){
		foreach( GameObject ef in free_ability_slot_.effect_list ){
			ef.SetActive( false );
		}
		slot_type_ = Singleton< SlotMain >.instance.after_slot_data_list[ free_ability_slot_.slot_number ].type;
		long instance_id = slot_main_.slot_data_display.slot_data.instance_id;
		ListCharacterData char_data = slot_main_.slot_list_holder.character_list.getCharacter ( instance_id );
		slot_main_.slot_data_display.slot_character_window.setAbility( char_data.card_entity, free_ability_slot_.slot_number );
		se_timing_flg_ = true;
	}
	
	private void Update(){
		if( se_timing_flg_ ){
			timer_ += Time.deltaTime;
			// The opening jingle plays 0.6 s after the cover step.
			if( timer_ >= all_cover_delay_ ){
				timer_ = 0.0f;
				se_timing_flg_ = false;
				slot_main_.playSe( "jingle_slotl_open" );
			}
		}
	}

	private void _slotBarAllOpen(){
		// Slot type 2 lights effect_list[1].
		free_ability_slot_.effect_list[ slot_type_ - 1 ].SetActive( true );
		slot_main_.effect_end_counter ++;
		free_ability_slot_.slot_bar.SetActive( false );
		slot_main_.playSe( "jingle_slotlottery" );
	}
}
}
