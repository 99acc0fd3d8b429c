/*
 * Shows the no-items message in a popup with an OK button, and finishes when OK is pressed. The
 * Android back key finishes the same way and also closes the popup itself. The back handler is
 * subscribed on entry and removed on exit.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using System.Collections.Generic;
using ellania.Portal;

namespace ellania.Items
{
	[ActionCategory("Menu")]
	
	/// <summary>
	/// アイテム一覧にアイテムがなかった場合.
	/// </summary>
	public class ItemsNoItemPopupState : FsmStateAction
	{
		/// <summary>
		/// アイテムがない際に表示するメッセージ.
		/// </summary>
		private const string	zero_item_message_ = "アイテムがありません。";
		
		public ItemsNoItemPopupState()
		{
			
		}
		
		public override void OnEnter()
		{
			Singleton< CreateItemMain >.instance.android_back_key.back += _pushAndroidBackKey;

			List< KeyValuePair< PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate > > l_params =
				new List< KeyValuePair< PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate > >();
			l_params.Add( new KeyValuePair< PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate > ( PopupWindow.ButtonType.OK, _pushOkButton ) );
			
			GameSystem.instance.popup_window.Open( zero_item_message_, l_params );
		}

		public override void OnExit()
		{
			Singleton< CreateItemMain >.instance.android_back_key.back -= _pushAndroidBackKey;
		}
		
		/// <summary>
		/// A null button is passed when this is called from the back key, and the method does not
		/// read it.
		/// </summary>
		private void _pushOkButton( tk2dButton in_button )
		{
			Singleton< CreateItemMain >.instance.playSe( "select" );
			Finish();
		}
		
		private void _pushAndroidBackKey()
		{
			// Unsubscribed first, so a second key press before exit cannot finish the state twice.
			Singleton< CreateItemMain >.instance.android_back_key.back -= _pushAndroidBackKey;
			
			_pushOkButton( null );
			
			GameSystem.instance.popup_window.Close();
		}

	}
}
