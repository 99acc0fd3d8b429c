/*
 * PlayMaker state shown when the holding limit cannot be extended further. It opens an error popup
 * with one OK button, taking its text from ShopPopUpData for ErrorMessageList.ExtentionLimit. OK
 * raises the "OK" event. The Android back key does the same and also closes the popup, unhooking
 * itself first.
 */
using HutongGames.PlayMaker;
using System.Collections.Generic;
using ellania;

namespace ellania.Shop
{
	[ActionCategory("Shop")]
	public class ExtentionOverPopUp : FsmStateAction
	{
		private ShopMain shop_main_ = null;
		public ExtentionOverPopUp()
		{

		}
		
		public override void OnEnter()
		{
			shop_main_ = ShopMain.instance;
			shop_main_.popup_collider.enabled = true;
			
			shop_main_.android_back_key.back += _androidBackKey;
			
			string message = shop_main_.popup_data.getPopUpErrorMessage( ErrorMessageList.ExtentionLimit );
			
			List< KeyValuePair<PopupWindow.ButtonType,tk2dButton.ButtonHandlerDelegate> > button_list;
			button_list = new List< KeyValuePair<PopupWindow.ButtonType,tk2dButton.ButtonHandlerDelegate> >();
			button_list.Add( new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>( PopupWindow.ButtonType.OK, _okCallback ) );
			
			GameSystem.instance.popup_window.Open( message, button_list );
		}

		
		public override void OnExit()
		{
			shop_main_.android_back_key.back -= _androidBackKey;
			
			shop_main_.popup_collider.enabled = false;
		}

				private void _okCallback( tk2dButton in_source )
		{
			// Sends through this action's own Fsm, where the sibling shop states use
			// ShopMain.main_fsm.
			Fsm.Event( "OK" );
			shop_main_.playSe( "select" );
		}
		
		private void _androidBackKey()
		{
			shop_main_.android_back_key.back -= _androidBackKey;
			_okCallback( null );
			GameSystem.instance.popup_window.Close();
		}
	
	}
}
