/*
 * Opens the shared popup window with the message for an empty friend list and a single OK button.
 * OK fires "OK", plays the select sound, and raises the guard collider. The Android back key first
 * closes the popup window itself, then takes the same path as OK.
 */
using System.Collections.Generic;
using ellania.State;

namespace ellania
{
	namespace Friend
	{
		[HutongGames.PlayMaker.ActionCategory( "Friend" )]
		public class SinglePopupState :  HutongGames.PlayMaker.FsmStateAction
		{
			public SinglePopupState(){}

			public override void OnEnter()
			{
				// Moves the list header animation to point 1 before the popup opens.
				Singleton<FriendMain>.instance.list_anime_top.setPoint( 1 );
				string in_message = Singleton<FriendMain>.instance.friend_popup.getPopupMessage( FriendPopup.PopupState.NoOne );

				List<KeyValuePair<PopupWindow.ButtonType,tk2dButton.ButtonHandlerDelegate>> list_ = new List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();

				list_.Add( new KeyValuePair<PopupWindow.ButtonType,tk2dButton.ButtonHandlerDelegate>( PopupWindow.ButtonType.OK, _okCallback ) );

				GameSystem.instance.popup_window.Open( in_message, list_ );

				Singleton<FriendMain>.instance.android_back_key.back        += _androidBackButton;
			}

			public override void OnExit()
			{
				Singleton<FriendMain>.instance.android_back_key.back -= _androidBackButton;
			}

			private void _okCallback( tk2dButton in_source )
			{
				base.Fsm.Event( "OK" );
				Singleton<FriendMain>.instance.playSe( "select" );
				Singleton<FriendMain>.instance.guard_collider.SetActive( true );
			}

			private void _androidBackButton()
			{
				// Back closes the window directly because it bypasses the popup's own button; the
				// OK callback ignores its source, so null is passed.
				GameSystem.instance.popup_window.Close();
				_okCallback( null );		
			}


		}
	}
}
