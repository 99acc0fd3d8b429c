/*
 * Shows a popup with one OK button and finishes the state when OK is pressed or the Android back
 * key is used. The back-key handler is added on enter and removed on exit, so it only acts while
 * this state is active.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ellania.BattlePiece
{
	[HutongGames.PlayMaker.ActionCategory("Party")]
	public class PieceListPopupState : HutongGames.PlayMaker.FsmStateAction 
	{
		public override void OnEnter()
		{
			// The message says that pieces of the same kind cannot be equipped together, which is
			// the case PieceListState reports with its "Error" event.
			string text = "同じ種類のピースは\n 装備できません";
			var buttons = new List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();
			// OK is the only button, and its callback finishes the state.
			buttons.Add( new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>( PopupWindow.ButtonType.OK, _okCallback ) );
			GameSystem.instance.popup_window.Open( text, buttons );
			Singleton<BattlePieceMain>.instance.android_back_key.back += _pushAndroidBack;
		}

		public override void OnExit()
		{
			Singleton<BattlePieceMain>.instance.android_back_key.back -= _pushAndroidBack;
		}

		private void _okCallback( tk2dButton in_source )
		{
			Finish();
			Singleton<BattlePieceMain>.instance.playSe( "select" );
		}

		private void _pushAndroidBack()
		{
			// The back key closes the window itself and then reuses the OK path; the null source
			// is fine because _okCallback never reads it.
			GameSystem.instance.popup_window.Close();
			_okCallback( null );
		}
	}

}  // namespace ellania.BattlePiece
