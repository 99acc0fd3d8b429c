/*
 * Shows the client connection's message in a popup with an OK button, and finishes when OK or the
 * Android back key is pressed. The back key closes the popup itself, while the OK route leaves
 * closing to the window.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using System.Collections.Generic;


namespace ellania.Items
{
	[ActionCategory("Menu")]
	
	public class ErrorEnd : FsmStateAction
	{

		public ErrorEnd()
		{

		}

		public override void OnEnter()
		{
			string message = GameSystem.instance.cliant_comm.getMessage();
			Debug.Log( "l_message:" + message );

			List< KeyValuePair< PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate > > l_params =
				new List< KeyValuePair< PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate > >();
			l_params.Add( new KeyValuePair< PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate > ( PopupWindow.ButtonType.OK, _pushCallback ) );

			GameSystem.instance.popup_window.Open( message, l_params );
			
			// Subscribed after the popup opens and removed on exit, so the handler does not
			// outlive the state.
			Singleton< CreateItemMain >.instance.android_back_key.back += _pushAndroidBack;
		}

		public override void OnExit()
		{
			Singleton< CreateItemMain >.instance.android_back_key.back -= _pushAndroidBack;
		}
		
		private void _pushAndroidBack()
		{
			GameSystem.instance.popup_window.Close();
			_pushCallback( null );
		}
		
		private void _pushCallback( tk2dButton in_source )
		{
			Singleton< CreateItemMain >.instance.playSe( "select" );

			Finish();
		}
	}
}
