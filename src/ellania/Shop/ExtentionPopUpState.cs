/*
 * PlayMaker state that asks the player to confirm a slot extension. On entry it disables the
 * launcher panel, shows the number object and opens a YES/NO popup. The popup body comes from
 * ShopPopUpData for the current list type, and a subtitle shows the current limit next to the
 * limit after adding 5. YES sends "Buy" and NO sends "Cancel" to ShopMain's FSM, while the Android
 * back key acts as NO and also closes the popup. On exit the state re-enables the launcher and
 * turns the popup collider off.
 */
using HutongGames.PlayMaker;
using System.Collections.Generic;
using ellania;

namespace ellania.Shop
{
	[ActionCategory("Shop")]
	public class ExtentionPopUpState : FsmStateAction
	{
		private ShopMain shop_main_ = null;
		
		public ExtentionPopUpState()
		{

		}
		
		public override void OnEnter()
		{
			GameSystem.portal_manager._launcher_ctrl.EnablePanel( false );
			shop_main_ = ShopMain.instance;
			shop_main_.popup_num_object.SetActive( true );

			shop_main_.android_back_key.back += _pushAndroidBackKey;
			
			List< KeyValuePair<PopupWindow.ButtonType,tk2dButton.ButtonHandlerDelegate> > button_list;
			button_list = new List< KeyValuePair<PopupWindow.ButtonType,tk2dButton.ButtonHandlerDelegate> >();
			button_list.Add( new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>( PopupWindow.ButtonType.NO, _pushNoButton ) );
			button_list.Add( new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>( PopupWindow.ButtonType.YES, _pushYesButton ) );
			
			string popupComment = shop_main_.popup_data.getPopupMessage( shop_main_.list_type );
			// Example: a base_extention of 30 gives "30 → 35", with 35 in red and the whole line
			// at size 42.
			string comment = "\n<size=42>" + shop_main_.base_extention.ToString() + " → <color=red>" + (shop_main_.base_extention+5).ToString() + "</color></size>";
			
			GameSystem.instance.popup_window.Open( popupComment, UnityEngine.Color.white , comment, button_list );
		}

		public override void OnExit()
		{
			GameSystem.portal_manager._launcher_ctrl.EnablePanel( true );
			shop_main_.popup_collider.enabled = false;
			shop_main_.android_back_key.back -= _pushAndroidBackKey;
		}
		
		private void _pushYesButton( tk2dButton in_button )
		{
			ShopMain.instance.playSe( "dicide" );
			ShopMain.instance.main_fsm.SendEvent( "Buy" );
		}
		
		private void _pushNoButton( tk2dButton in_button )
		{
			ShopMain.instance.playSe( "cancel" );
			ShopMain.instance.main_fsm.SendEvent( "Cancel" );
		}

		
		private void _pushAndroidBackKey()
		{
			shop_main_.android_back_key.back -= _pushAndroidBackKey;
			_pushNoButton( null );
			GameSystem.instance.popup_window.Close();
		}
	}
}
