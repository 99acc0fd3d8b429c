/*
 * Purchase-complete state. It opens an OK popup naming the bought item in red, followed by the
 * ConsumItem end message, with the number object hidden and the popup and block colliders on. OK
 * and the back key both send "OK" to ShopMain's FSM. On exit it turns both colliders off and
 * empties l_item_list.
 */
using HutongGames.PlayMaker;
using System.Collections.Generic;
using ellania;
using UnityEngine;

namespace ellania.Shop
{
	[ActionCategory("Shop")]
	public class ShopItemFinalState : FsmStateAction
	{
		private ShopMain shop_main_ = null;
		
		private Vector3 object_vector_;
		
		public ShopItemFinalState()
		{

		}
		
		public override void OnEnter()
		{
			shop_main_ = ShopMain.instance;
			shop_main_.android_back_key.back += _androidBackKey;

			shop_main_.popup_collider.enabled = true;
			shop_main_.popup_num_object.SetActive( false );
			shop_main_.block_collider.enabled = true;

			object_vector_ = new Vector3( -20.0f , 0.0f , 0.0f );
			
			string in_other_comment = "<color=red>" + shop_main_.select_data.title + "</color>" + shop_main_.popup_data.getPopUpEndMessage( MessageList.ConsumItem );
			
			List< KeyValuePair<PopupWindow.ButtonType,tk2dButton.ButtonHandlerDelegate> > button_list;
			button_list = new List< KeyValuePair<PopupWindow.ButtonType,tk2dButton.ButtonHandlerDelegate> >();
			button_list.Add( new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>( PopupWindow.ButtonType.OK, _pushOkButton ) );
			
			GameSystem.instance.popup_window.Open(in_other_comment,button_list);
		}
		
		public override void OnUpdate()
		{
			// Set on every update, not once, so the final popup stays at local x -20 for as long
			// as the state is active.
			shop_main_.final_popup_object.transform.localPosition = object_vector_;
		}

		public override void OnExit()
		{
			shop_main_.android_back_key.back -= _androidBackKey;
			
			shop_main_.block_collider.enabled = false;
			
			shop_main_.popup_collider.enabled = false;
			shop_main_.l_item_list.Clear();
		}
		
		private void _pushOkButton( tk2dButton in_button )
		{
			shop_main_.playSe( "select" );
			shop_main_.main_fsm.SendEvent( "OK" );
		}

		
		private void _androidBackKey()
		{
			shop_main_.android_back_key.back -= _androidBackKey;

			// Back sends OK just like the button, then closes the popup, because the popup's own
			// button never fired.
			_pushOkButton(null);
			GameSystem.instance.popup_window.Close();
		}
	}
}
