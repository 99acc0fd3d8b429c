/*
 * Shows a one-button completion popup; its OK button or the Android back key plays the select
 * sound, detaches the back-key handler and sends Touch, and the back key also closes the popup.
 * While the state runs, OnUpdate pushes the edited user name to the portal header every frame.
 */
using System.Collections.Generic;
using HutongGames.PlayMaker;
using ellania;
using ellania.Portal;

namespace ellania.ChangeName {
[ActionCategory("Menu")]
public class ChangeNamePopUpState : FsmStateAction
{
	private HeaderController		l_controller = null;
	
	public override void OnEnter()
	{
		l_controller = GameSystem.portal_manager._header_ctrl;
		var argument_list = new List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();
		
		argument_list.Add(new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(
		                   PopupWindow.ButtonType.OK, _okCallback
		                   ));
		
		string message_str = "変更が完了しました";
		GameSystem.instance.popup_window.Open(message_str, argument_list);
		
		Singleton<ChangeNameMain>.instance.android_back_key.back += _back;
	}
	
	public override void OnUpdate ()
	{
		l_controller.SetUserName(Singleton<ChangeNameMain>.instance.change_name_top.name_data.user_name);
	}
	
	private void _okCallback(tk2dButton sorce)
	{
		// The handler is removed here, with no OnExit, so both the button path and the back-key
		// path detach it.
		Singleton<ChangeNameMain>.instance.android_back_key.back -= _back;

		Singleton<ChangeNameMain>.instance.playSe("select");
		Fsm.Event("Touch");
	}

	private void _back()
	{
		_okCallback(null);
		GameSystem.instance.popup_window.Close();
	}
}
}
