/*
 * Ticket check popup for the slot lottery that chooses which payment buttons to show and wires one
 * button per supplied callback.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ellania.Slot
{
public class SlotTicketCheckPopupWindow : PopupWindow
{
	[SerializeField]
	private GameObject no_ring_button_;
	[SerializeField]
	private GameObject ring_button_;
	[SerializeField]
	private GameObject normal_ticket_button_;
	[SerializeField]
	private GameObject single_ticket_button_;
	[SerializeField]
	private GameObject no_single_ticket_button_;
	public void open( bool in_ring, bool in_normal_ticket, bool in_single_ticket, List< KeyValuePair< ButtonType, tk2dButton.ButtonHandlerDelegate > > list ){
		open( in_ring, in_normal_ticket, in_single_ticket, string.Empty, list );
	}
	
	public void open( bool in_ring, bool in_normal_ticket, bool in_single_ticket, string in_message, List< KeyValuePair< ButtonType, tk2dButton.ButtonHandlerDelegate > > list ){
		Open( in_message, list );
		// A normal ticket takes priority. Ring with no ticket shows the ring button, a ticket
		// shows the ticket button, and neither shows only the no-ring button.
		if( in_normal_ticket | in_ring ){
			no_ring_button_.SetActive( false );
			normal_ticket_button_.SetActive( in_normal_ticket );
			ring_button_.SetActive( !in_normal_ticket );
		}
		else{
			no_ring_button_.SetActive( true );
			normal_ticket_button_.SetActive( false );
			ring_button_.SetActive( false );
		}
		// The single-ticket button and its no-ticket counterpart always show opposite states.
		single_ticket_button_.SetActive( in_single_ticket );
		no_single_ticket_button_.SetActive( !in_single_ticket );
	}
	
	protected override void setWindow( string in_message, List< KeyValuePair< ButtonType, tk2dButton.ButtonHandlerDelegate > > in_callback ){
		// Buttons are filled in list order, so the list must not be longer than button_list_. Each
		// button gets its handler followed by pushCallback.
		callback_list_ = in_callback;
		int index = 0;
		foreach( KeyValuePair< ButtonType, tk2dButton.ButtonHandlerDelegate > d in callback_list_ ){
			button_list_[index].gameObject.SetActive( true );
			button_list_[index].ButtonPressedEvent += d.Value;
			button_list_[index].ButtonPressedEvent += pushCallback;
			index++;
		}
	}
}
}
