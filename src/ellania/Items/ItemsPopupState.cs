/*
 * A popup asking whether to use the selected item. Entry dims the list, subscribes handlers,
 * enables the popup collider, shows the item's text and plays the scale animation. Exit clears the
 * dimming, removes the handlers, disables both colliders and reverses the animation. Yes routes by
 * item id: 1 sends APConection and 2 sends BPConection. No, back, the back button and a screen
 * touch all send Back with the cancel sound.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Items
{
	[ActionCategory("Menu")]

	public class ItemsPopupState : FsmStateAction
	{
		public ScaleAnimation	use_popup_ = null;

		public TextMesh			use_item_text_ = null;
		
		private	CreateItemMain	item_main_instance;

		public ItemsPopupState()
		{

		}

		public override void OnEnter()
		{
			item_main_instance = Singleton< CreateItemMain >.instance;
			item_main_instance.list_mask.FadeAlphaTo( Constants.kPopupFadeAlpha );

			item_main_instance.back_button.OnClick += _back;
			item_main_instance.event_listenr.back += _back;
			item_main_instance.event_listenr.touchscreen += _touchScreen;
			item_main_instance.event_listenr.pushYes += _yes;
			item_main_instance.event_listenr.pushNo += _no;
			item_main_instance.android_back_key.back += _back;
			item_main_instance.popup_collider.enabled = true;
			use_item_text_.text = item_main_instance.select_data.text;
			use_popup_.play();
		}

		public override void OnExit()
		{
			item_main_instance.list_mask.FadeAlphaTo( 0 );
			item_main_instance.back_button.OnClick -= _back;
			item_main_instance.event_listenr.back -= _back;
			item_main_instance.event_listenr.touchscreen -= _touchScreen;
			item_main_instance.event_listenr.pushYes -= _yes;
			item_main_instance.event_listenr.pushNo -= _no;
			item_main_instance.android_back_key.back -= _back;
			item_main_instance.popup_collider.enabled = false;
			use_popup_.reverse();
			item_main_instance.list_mask_collider.enabled = false;
		}

		private void _back()
		{
			Fsm.Event( "Back" );
			item_main_instance.playSe( "cancel" );
		}

		private void _touchScreen()
		{
			Fsm.Event( "Back" );
			item_main_instance.playSe( "cancel" );
		}

		private void _yes()
		{
			//	AP回復
			if( item_main_instance.select_data.item_id == 1 )
			{
				Fsm.Event( "APConection" );
			}

			//	BP回復
			else if( item_main_instance.select_data.item_id == 2 )
			{
				Fsm.Event( "BPConection" );
			}
			item_main_instance.playSe( "select" );
		}

		private void _no()
		{
			Fsm.Event( "Back" );
			item_main_instance.playSe( "cancel" );
		}
	}
}
