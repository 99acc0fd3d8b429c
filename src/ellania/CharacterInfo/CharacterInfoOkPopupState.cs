/*
 * Shows a one-button OK popup with the main popup's current message and finishes when OK is
 * pressed. While the state is active, the back key closes the popup and acts as OK. The back
 * handler is attached on enter and detached on exit.
 */
namespace ellania.CharacterInfo
{
	[HutongGames.PlayMaker.ActionCategory("CharacterInfo")]
	public class CharacterInfoOkPopupState : HutongGames.PlayMaker.FsmStateAction
	{
		public override void OnEnter()
		{
			string					message		= Singleton<CharacterInfoMain>.instance.popup.getMessage(Singleton<CharacterInfoMain>.instance.popup.current_type);
			System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>	buttons		= new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();
			buttons.Add(new System.Collections.Generic.KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.OK, _okCallback));
			GameSystem.instance.popup_window.Open(message, buttons);
			Singleton<CharacterInfoMain>.instance.android_back_key.back+= _pushAndroidBack;
		}

		public override void OnExit()
		{
			Singleton<CharacterInfoMain>.instance.android_back_key.back-= _pushAndroidBack;
		}

		private void				_okCallback(tk2dButton in_source)
		{
			// Finish comes before the sound effect, so the state completes even if the sound call
			// fails.
			Finish();
			Singleton<CharacterInfoMain>.instance.playSe("select");
		}

		private void				_pushAndroidBack()
		{
			// The back key skips the button, so the popup is closed here before running the OK
			// path.
			GameSystem.instance.popup_window.Close();
			_okCallback(null);
		}
	}
}
