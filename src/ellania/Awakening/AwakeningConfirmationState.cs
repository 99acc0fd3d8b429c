/*
 * Opens the confirmation popup before an awakening, with the gold cost read from the material
 * window group's money display. Yes finishes the state so the FSM moves on, and No sends "Back".
 * The Android back key acts like No and also closes the popup. Each path removes the back-key
 * handler first so it cannot fire again.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ellania.Awakening
{
	[HutongGames.PlayMaker.ActionCategory("Party/Awakening")]
	public class AwakeningConfirmationState : HutongGames.PlayMaker.FsmStateAction
	{
		private AwakeningMain awakening_main_;
		
		public override void OnEnter()
		{
			GameSystem.portal_manager._launcher_ctrl.EnablePanel(false);//BUGエラー回避
			awakening_main_ = Singleton<AwakeningMain>.instance;
			awakening_main_.android_back_key.back += _pushAndroidBackKey;

			// 覚醒ポップアップウィンドウに消費マネーのセット
			int update_gold = awakening_main_.awakening_top.material_window_group.money_object.number;
			awakening_main_.awakening_popup_window.setGrenAmount(update_gold);
			
			List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>> contents= new List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();
			contents.Add(new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.NO, _pushNoButton));
			contents.Add(new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.YES, _pushYesButton));
			
			awakening_main_.awakening_popup_window.Open("覚醒を開始します。",
			                                             contents);
		}
		
		/// <summary>
		/// Unlike No, Yes leaves the launcher panel disabled.
		/// </summary>
		private void _pushYesButton(tk2dButton in_button)
		{
			awakening_main_.android_back_key.back -= _pushAndroidBackKey;
			awakening_main_.playSe("dicide");
			base.Finish();
		}
		
		private void _pushNoButton(tk2dButton in_button)
		{
			GameSystem.portal_manager._launcher_ctrl.EnablePanel(true);//BUGエラー回避
			awakening_main_.android_back_key.back -= _pushAndroidBackKey;
			awakening_main_.playSe("cancel");
			base.Fsm.Event("Back");
		}
		
		/// <summary>
		/// _pushNoButton removes the handler once more. Removing a delegate that is no longer
		/// subscribed leaves the event unchanged.
		/// </summary>
		private void _pushAndroidBackKey()
		{
			awakening_main_.android_back_key.back -= _pushAndroidBackKey;
			_pushNoButton(null);
			awakening_main_.awakening_popup_window.Close();
		}
	}
}
