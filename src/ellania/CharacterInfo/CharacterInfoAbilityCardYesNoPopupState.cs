/*
 * Shows a yes/no popup whose text comes from popup_type_. The chosen button is turned into a "Yes"
 * or "No" FSM event, with a sound effect. While the state is active, the back key closes the popup
 * and counts as "No". The back handler is attached on enter and detached on exit, so each entry
 * adds exactly one handler.
 */
namespace ellania.CharacterInfo
{
	[HutongGames.PlayMaker.ActionCategory("CharacterInfo")]
	public class CharacterInfoAbilityCardYesNoPopupState : HutongGames.PlayMaker.FsmStateAction
	{
		public AbilityCardPopup.Type					popup_type_;

		public override void OnEnter()
		{
			string					message		= Singleton<CharacterInfoMain>.instance.ability_list_holder.popup.getMessage(popup_type_);
			System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>	buttons		= new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();
			// The buttons are added in the order NO, then YES, and the list is passed to Open in
			// that order.
			buttons.Add(new System.Collections.Generic.KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.NO, _noCallback));
			buttons.Add(new System.Collections.Generic.KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.YES, _yesCallback));
			GameSystem.instance.popup_window.Open(message, buttons);
			Singleton<CharacterInfoMain>.instance.android_back_key.back+= _pushAndroidBack;
		}

		public override void OnExit()
		{
			// Without this removal, the handler would stay attached and fire again in later
			// states.
			Singleton<CharacterInfoMain>.instance.android_back_key.back-= _pushAndroidBack;
		}

		private void				_yesCallback(tk2dButton in_source)
		{
			Fsm.Event("Yes");
			Singleton<CharacterInfoMain>.instance.playSe("select");
		}
		private void				_noCallback(tk2dButton in_source)
		{
			Fsm.Event("No");
			Singleton<CharacterInfoMain>.instance.playSe("cancel");
		}

		private void				_pushAndroidBack()
		{
			// A back press does not go through a button, so the popup is closed here before taking
			// the "No" path.
			GameSystem.instance.popup_window.Close();
			_noCallback(null);
		}
	}
}
