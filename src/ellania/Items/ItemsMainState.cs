/*
 * The idle state of the item list. On entry it subscribes the back, select and description
 * handlers, clears the mask, moves the list to point 1 and finishes at once, but the handlers stay
 * subscribed until exit. Select and description store the chosen ItemData in select_data before
 * sending Select or Descript.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Items
{
	[ActionCategory("Menu")]

	public class ItemsMainState : FsmStateAction
	{
		private	CreateItemMain	item_main_instance = null;

		public ItemsMainState()
		{

		}

		public override void OnEnter()
		{
			item_main_instance = Singleton< CreateItemMain >.instance;
			
			item_main_instance.back_button.OnClick += _back;
			item_main_instance.event_listenr.back += _back;
			item_main_instance.event_listenr.select += _select;
			item_main_instance.event_listenr.description += _descript;
			item_main_instance.android_back_key.back += _back;
			item_main_instance.list_mask.FadeAlphaTo( 0.0f );
			item_main_instance.move_list.setPoint( 1 );
			
			Finish();
		}

		public override void OnExit()
		{
			item_main_instance.back_button.OnClick -= _back;
			item_main_instance.event_listenr.back -= _back;
			item_main_instance.event_listenr.select -= _select;
			item_main_instance.event_listenr.description -= _descript;
			item_main_instance.android_back_key.back -= _back;
			// Exit enables the list mask collider; the use popup and description states disable it
			// again on their exit.
			item_main_instance.list_mask_collider.enabled = true;
		}
		
		private void _back()
		{
			// The back key handler is removed before Back is sent, so a repeated press during the
			// transition does nothing. Removing it again in OnExit has no effect.
			item_main_instance.android_back_key.back -= _back;
			Fsm.Event( "Back" );
			item_main_instance.playSe( "cancel" );
		}

		private void _select( ItemData in_data )
		{
			item_main_instance.select_data = in_data;
			Fsm.Event( "Select" );
			item_main_instance.playSe( "select" );
		}
		
		private void _descript( ItemData in_data )
		{
			item_main_instance.select_data = in_data;
			Fsm.Event( "Descript" );
			item_main_instance.playSe( "select" );
		}
	}
}
