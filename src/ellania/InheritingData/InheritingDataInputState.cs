/*
 * Opens the touch-screen keyboard for the selected inheritance password area and writes the result
 * back to it. Entry disables the back button; the keyboard callback re-enables it and finishes the
 * state, so the FSM waits here until the keyboard returns.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.InheritingData
{
	public class InheritingData
	{
		public string password;
	}

	[ActionCategory("Menu")]
	public class InheritingDataInputState : FsmStateAction
	{
		private InheritingPasswordArea l_current_input_area;

		public override void OnEnter()
		{
			// The area is captured on entry so the callback writes to the area that was selected
			// when the keyboard opened.
			this.l_current_input_area = Singleton<InheritingDataMain>.instance.current_input_area;
			Singleton<InheritingDataMain>.instance.backButtonEnable(false);
			string l_input_msg = Singleton<InheritingDataMain>.instance.current_input_area.password_text;
			AppTouchScreenKeyboardInfo l_info = new AppTouchScreenKeyboardInfo
			{
				type					= TouchScreenKeyboardType.URL,
				delegate_result 		= this.delegateInheritingPasswordKeyboardResult,
				message_max_			= 12,
				init_message_			= string.Empty,
				debug_message_			= l_input_msg
			};
			Singleton<InheritingDataMain>.instance.keyboard.stertKeyboard(l_info);
		}

		private void delegateInheritingPasswordKeyboardResult(string in_result)
		{
			// Null or empty input puts the prompt text back with false as the last argument, where
			// a real entry passes true.
			if (!string.IsNullOrEmpty(in_result))
			{
				this.l_current_input_area.setPasswordAreaData(true, in_result, true);
			}
			else
			{
				this.l_current_input_area.setPasswordAreaData(true, "タッチでパスワード入力", false);
			}
			Singleton<InheritingDataMain>.instance.backButtonEnable(true);
			Finish();
		}
	}
}
