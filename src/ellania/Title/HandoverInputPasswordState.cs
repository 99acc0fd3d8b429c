/*
 * Works like the ID input but for the handover password: the popup buttons are disabled and a
 * keyboard opens. Its result callback stores the text as the password on the shared handover
 * check, re-enables the buttons and finishes the state.
 */
using UnityEngine;
using TouchScreenKeyboardType = UnityEngine.TouchScreenKeyboardType;

namespace ellania.Title
{
	[HutongGames.PlayMaker.ActionCategory("Title")]
	public class HandoverInputPasswordState : HutongGames.PlayMaker.FsmStateAction
	{
		private HandoverCheck handover_check_ = null;

		public string debug_password_text_ = string.Empty;

		public override void OnEnter()
		{
			//ボタンを押せなくする
			TitleMain.instance.popup_window_custom.setButtonEnable(false);

			handover_check_ = TitleMain.instance.title_popup_window_parameter_setting_connecter.handover_check;

			AppTouchScreenKeyboardInfo keyboard_info = new AppTouchScreenKeyboardInfo();
			keyboard_info.type = TouchScreenKeyboardType.Default;
			// Secure mode masks the typed characters, and the password allows up to 12 characters,
			// two more than the ID field.
			keyboard_info.secure = true;
			keyboard_info.delegate_result = delegateHandoverPasswordKeyboardResult;
			keyboard_info.message_max_ = 12;
			keyboard_info.init_message_ = string.Empty;
			keyboard_info.debug_message_ = debug_password_text_;
			TitleMain.instance.keyboard.stertKeyboard(keyboard_info);
		}

		private void delegateHandoverPasswordKeyboardResult(string in_result)
		{
			handover_check_.password = in_result;

			//入力後のボタン表示
			TitleMain.instance.popup_window_custom.setButtonEnable(true);

			Finish();
		}
	}
}
