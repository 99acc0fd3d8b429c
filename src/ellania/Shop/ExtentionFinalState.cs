/*
 * PlayMaker state that reports a finished slot extension. On entry it shows the final popup with
 * the new limit from ShopMain.extention_num and an OK button, and routes the Android back key to
 * the same path. Whenever the state is left, by OK or by back, it adds 5 to the user's local limit
 * for the current list type. It then unhooks the back key and turns the popup and block colliders
 * off.
 */
using HutongGames.PlayMaker;
using System.Collections.Generic;
using ellania;

namespace ellania.Shop
{
	[ActionCategory("Shop")]
	public class ExtentionFinalState : FsmStateAction
	{
		
		private ShopMain shop_main_ = null;
		
		public ExtentionFinalState()
		{
		
		}

		public override void OnEnter()
		{
			shop_main_ = ShopMain.instance;
			shop_main_.popup_collider.enabled = true;
			
			shop_main_.popup_num_object.SetActive( false );
			shop_main_.final_popup_object.SetActive( true );
			
			shop_main_.block_collider.enabled = true;

			shop_main_.android_back_key.back += _androidBackKey;
			
			string in_other_comment = "所持枠を<color=red>"+shop_main_.extention_num.ToString()+"</color>枚まで拡張しました。";
			
			List< KeyValuePair<PopupWindow.ButtonType,tk2dButton.ButtonHandlerDelegate> > button_list;
			button_list = new List< KeyValuePair<PopupWindow.ButtonType,tk2dButton.ButtonHandlerDelegate> >();
			button_list.Add( new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>( PopupWindow.ButtonType.OK, _pushOkButton ) );
			
			GameSystem.instance.popup_window.Open( in_other_comment, button_list );
		}

		public override void OnExit()
		{
			// The limit is raised before the colliders are cleared. A list_type outside the three
			// handled cases leaves every limit unchanged.
			resultException();
			shop_main_.android_back_key.back -= _androidBackKey;
			
			shop_main_.popup_collider.enabled = false;
			shop_main_.block_collider.enabled = false;
		}
		
		private void _pushOkButton( tk2dButton in_button )
		{
			shop_main_.playSe( "select" );
			shop_main_.main_fsm.SendEvent( "OK" );
		}

		
		private void _androidBackKey()
		{
			// Unsubscribes at once so that a repeated back press does not send OK again.
			shop_main_.android_back_key.back -= _androidBackKey;

			_pushOkButton(null);
			// The back key bypasses the popup's own button, so the window has to be closed here
			// explicitly.
			GameSystem.instance.popup_window.Close();
		}
		
		private void resultException()
		{
				UserData data = GameSystem.instance.game_data.user_data;
			
			switch( shop_main_.list_type )
			{
				case ShopList.CharactorPossetion:
					data.character_card_max += 5;
					break;
					
				case ShopList.AblityCard:
					data.ability_card_max += 5;
					break;
				
				case ShopList.BattlePiece:
					data.battlepiece_max += 5;
					break;
			}
		}
	}
}
