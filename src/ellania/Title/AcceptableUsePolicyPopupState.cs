/*
 * PlayMaker action for the terms-agreement popup. OnEnter opens the Accept window with no and yes
 * buttons and hooks the Android back key. OnUpdate then runs the web view while
 * TitleMain.is_push_open_webview is set, and once the popup object is inactive it fires the event
 * chosen by the pressed button. Either button, or the back key, clears webview_open_permit_ and
 * unhooks the back handler, so any later web-view open only forces the view closed.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using ellania;
using MiniJSON;
using ellania.Tutorial;
using ellania.State;
using System.Collections.Generic;

namespace ellania.Title
{
	/// <summary>
	/// AUPチェック,AUPチェックを閉じる
	/// </summary>
	[ActionCategory("Title")]
	public class AcceptableUsePolicyPopupState : FsmStateAction
	{
		private string event_name_ = string.Empty;

		private TitleMain title_main_;
		private bool webview_open_;			//webviewOpen
		private bool webview_open_permit_;	//webviewOpen	

		public override void OnEnter()
		{

			title_main_ = TitleMain.instance;
			title_main_.android_back_key.back += _back;

			string title = "はじめる前に";
			string message = "ザクセスヘブンをプレイするには\n利用規約に同意していただく必要がございます。\n下記より利用規約をご確認ください。";
			List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>> handler_list = new List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();
			handler_list.Add(new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.AGREE_NO, _noCallback));
			handler_list.Add(new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.AGREE_YES, _yesCallback));
			title_main_.popup_window_custom.openPopupWindow(TitlePopupWindowCustom.WindowType.Accept , title, message, handler_list);
			title_main_.title_popup_window_parameter_setting_connecter.acceptable_use_policy_check.updateButton();

			webview_open_ = false;
			webview_open_permit_ = true;
		}

		public override void OnUpdate()
		{
			// While a web-view request is pending, the return skips the close check below, so the
			// state does not advance.
			if (title_main_.is_push_open_webview && webview_open_permit_) {

				//Pushでwebview-open
				if( title_main_.webview_control.is_load_end ){
					_openWebView();
					webview_open_ = true;
				} else
					//Update
					if( webview_open_ == true ){
						_updateWebView();
					}

				return;
			}

			//Closeしたらstate変更
			if (!title_main_.popup_window_custom.gameObject.activeSelf) {
				// event_name_ holds "OK" or "NG" when a button set it before the popup closed.
				Fsm.Event(event_name_);
				return;
			}
		}

		private void _noCallback(tk2dButton in_source)
		{
			webview_open_permit_ = false;
			title_main_.android_back_key.back -= _back;

			title_main_.playSe("cancel");
			event_name_ = "NG";
		}

		private void _yesCallback(tk2dButton in_source)
		{
			webview_open_permit_ = false;
			title_main_.android_back_key.back -= _back;

			title_main_.playSe("select");
			event_name_ = "OK";

			// Tutorialを表示
			PlayerPrefs.SetInt ("TutorialID", 1);
		}

		private void _back(){

			_noCallback( null );
			title_main_.popup_window_custom.Close();
		}

		#region webview:

		private void _openWebView(){

			//ポップアップ表示中に戻るタイミングで開くOpen中に閉じようとした場合、AUPの表示を強制的に閉じる
			if( webview_open_permit_ == false ){
				title_main_.webview_control.forcedClose();
				_updateWebView();
				return;
			}

			title_main_.webview_control.open();
		}

		private void _updateWebView(){
			
			//コントロール自体がcloseする、かつ、open中だったら=pushでclose
			if( title_main_.webview_control.is_close ){

				// Re-enabling the popup buttons and clearing the request flag hand control back to
				// OnUpdate's close check.
				title_main_.popup_window_custom.setButtonEnable( true );
				title_main_.is_push_open_webview = false;
				
				webview_open_ = false;
			}
		}
		#endregion
	}
}
