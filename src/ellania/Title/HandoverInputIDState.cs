/*
 * Opens the on-screen keyboard for the handover ID while the custom popup's buttons are disabled.
 * The keyboard's result callback writes the typed text into the shared handover check object,
 * re-enables the buttons and finishes the state.
 */
using UnityEngine;
using TouchScreenKeyboardType = UnityEngine.TouchScreenKeyboardType;

namespace ellania.Title
{
	[HutongGames.PlayMaker.ActionCategory("Title")]
	public class HandoverInputIDState : HutongGames.PlayMaker.FsmStateAction
	{
		private HandoverCheck handover_check_ = null;

		public string debug_id_text_ = string.Empty;

		public override void OnEnter()
		{
			//ボタンを押せなくする
			TitleMain.instance.popup_window_custom.setButtonEnable(false);

			handover_check_ = TitleMain.instance.title_popup_window_parameter_setting_connecter.handover_check;

			AppTouchScreenKeyboardInfo keyboard_info = new AppTouchScreenKeyboardInfo();
			keyboard_info.type = TouchScreenKeyboardType.Default;
			keyboard_info.delegate_result = delegateHandoverIDKeyboardResult;
			// Input is capped at 10 characters, and debug_id_text_ is passed through as the
			// keyboard's debug text.
			keyboard_info.message_max_ = 10;
			keyboard_info.init_message_ = string.Empty;
			keyboard_info.debug_message_ = debug_id_text_;
			TitleMain.instance.keyboard.stertKeyboard(keyboard_info);
		}

		private void delegateHandoverIDKeyboardResult(string in_result)
		{
			handover_check_.handover_id = in_result;

			//入力後のボタン表示
			TitleMain.instance.popup_window_custom.setButtonEnable(true);

			Finish();
		}
	}
}
