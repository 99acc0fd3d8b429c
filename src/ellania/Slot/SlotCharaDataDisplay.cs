/*
 * Holds the character detail panel's parts: character window, ticket popup, ring text, start and
 * back buttons, two slide animations and the PlayMaker FSM on the same object. Its SlotSendData is
 * the shared record of the chosen card id and single slot index, written by the list holder and
 * the character window.
 */
using UnityEngine;

namespace ellania.Slot
{
public class SlotCharaDataDisplay : MonoBehaviour
{
	[SerializeField]
	private SlotCharacterWindow slot_character_window_;
	[SerializeField]
	private SlotTicketCheckPopupWindow popup_ticket_Check_window_;
	[SerializeField]
	private TextMesh	ring_text_mesh_;
	[SerializeField]
	private BoxCollider2D castlots_start_button_;
	[SerializeField]
	private BoxCollider2D back_button_;
	[SerializeField]
	private PointMoveAnimation right_animatnion_;
	[SerializeField]
	private PointMoveAnimation left_animatnion_;

	private PlayMakerFSM machine_;
	private SlotSendData slot_data_ = new SlotSendData();
	
	public PlayMakerFSM fsm_{
		get{ return machine_ ;}
		set{ machine_=value; }
	}
	public SlotSendData slot_data{
		get{ return slot_data_ ;}
		set{ slot_data_=value; }
	}
	public SlotTicketCheckPopupWindow popup_ticket_Check_window{
		get{ return popup_ticket_Check_window_ ;}
	}
	
	public SlotCharacterWindow slot_character_window{
		get{ return slot_character_window_; }
	}
	
	public TextMesh ring_object{
		get{ return ring_text_mesh_;}
		set{ ring_text_mesh_ = value;}
	}
	
	public PointMoveAnimation right_animatnion{
		get{ return right_animatnion_;}
	}
	
	public PointMoveAnimation left_animatnion{
		get{ return left_animatnion_;}
	}
	
	public void setBackButtonEnable( bool in_flg ){
		back_button_.enabled = in_flg;
	}
	
	public void setStartButtonEnable( bool in_flg ){
		castlots_start_button_.enabled = in_flg;
	}
	
	public void setAbilityButtonEnable( bool in_flg ){
		slot_character_window.setButtonEnable( in_flg );
	}
	
	private void Awake(){
		// The FSM must sit on this GameObject; SlotCharacterWindow sends "ChooseSingleSlot" to it
		// through fsm_.
		machine_ = gameObject.GetComponent<PlayMakerFSM>();
	}
	
	private void _pushStart(){
		// Sends "_pushSlotIcon" to SlotMain's object, which then fires "Select" on the main FSM.
		Singleton< SlotMain >.instance.playSe( "select" );
		Singleton< SlotMain >.instance.gameObject.SendMessage("_pushSlotIcon");
	}
}
}
