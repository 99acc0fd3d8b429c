/*
 * PlayMaker state action that opens a yes/no confirmation popup on entry and turns the answer into
 * an FSM event: yes plays the select sound and sends Done, while no or the Android back key plays
 * the cancel sound and sends Back. The back-key handler is attached in OnEnter and removed in
 * OnExit, so it only answers while this state is active.
 */
using System.Collections.Generic;
using HutongGames.PlayMaker;

namespace ellania.ChangeName {
[ActionCategory("Menu")]
public class ChangeNameConfirmPopupState : FsmStateAction
{
	public override void OnEnter()
	{
		string	str_mess = "変更を適用します\nよろしいですか？";
		
		var	l_argumentlist = new List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();

		l_argumentlist.Add(new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(
			PopupWindow.ButtonType.NO,
			_noCallback
		));
		l_argumentlist.Add(new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(
			PopupWindow.ButtonType.YES,
			_okCallback
		));
		
		GameSystem.instance.popup_window.Open(str_mess, l_argumentlist);

		Singleton<ChangeNameMain>.instance.android_back_key.back += _pushAndroidBack;
	}
	public override void OnExit()
	{
		Singleton<ChangeNameMain>.instance.android_back_key.back -= _pushAndroidBack;
	}

	private void _pushAndroidBack()
	{
		// The back key bypasses the popup's buttons, so the popup is closed here before taking the
		// no path.
		GameSystem.instance.popup_window.Close();
		_noCallback(null);
	}
	
	private void _noCallback( tk2dButton in_source )
	{
		Singleton<ChangeNameMain>.instance.playSe("cancel");
		Fsm.Event("Back");
	}
	
	private void _okCallback( tk2dButton in_source )
	{
		Singleton<ChangeNameMain>.instance.playSe("select");
		Fsm.Event("Done");
	}
}
}
