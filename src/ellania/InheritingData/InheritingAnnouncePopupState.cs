/*
 * Shows a single OK announcement popup and finishes the PlayMaker state once the player dismisses
 * it. OnEnter disables the launcher panel, hooks the Android back key, sets the shared popup state
 * to Announce and opens the title and message that InheritingDataMain looks up for that state.
 * OnExit undoes the panel and back-key changes.
 */
using System.Collections.Generic;
using HutongGames.PlayMaker;
using ellania;

namespace ellania.InheritingData
{
	/// <summary>
	/// 引き継ぎデータのお知らせポップアップ表示
	/// </summary>
	[HutongGames.PlayMaker.ActionCategory( "Menu/Inheriting" )]
	public class InheritingAnnouncePopupState : FsmStateAction
	{
		public override void OnEnter()
		{
			GameSystem.portal_manager._launcher_ctrl.EnablePanel( false );
			Singleton<InheritingDataMain>.instance.android_back_key.back += _pushAndroidBackKey;
			List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>> table = new List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();
			table.Add( new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>( PopupWindow.ButtonType.OK, _pushOkButton ) );
			// This has to be set before getPopupData is called, because that lookup matches
			// entries against display_popup_state.
			Singleton<InheritingDataMain>.instance.display_popup_state = PopupState.Announce;
			string title = Singleton<InheritingDataMain>.instance.getPopupData().title;
			string msg = Singleton<InheritingDataMain>.instance.getPopupData().message;
			GameSystem.instance.popup_window.Open( title, UnityEngine.Color.white, msg, table, UnityEngine.TextAlignment.Center );
		}

		public override void OnExit()
		{
			Singleton<InheritingDataMain>.instance.android_back_key.back -= _pushAndroidBackKey;
			GameSystem.portal_manager._launcher_ctrl.EnablePanel( true );
		}

		private void _pushOkButton( tk2dButton in_button )
		{
			Singleton<InheritingDataMain>.instance.playSe( "select" );
			Finish();
		}

		private void _pushAndroidBackKey()
		{
			// The handler unsubscribes itself so one back press fires once. It then takes the OK
			// path and closes the window itself, since no on-screen button was pressed.
			Singleton<InheritingDataMain>.instance.android_back_key.back -= _pushAndroidBackKey;
			_pushOkButton( null );
			GameSystem.instance.popup_window.Close();
		}

	}
}
