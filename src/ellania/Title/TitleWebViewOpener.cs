/*
 * Prepares the web view through its connector and disables the custom popup's buttons. It then
 * sets TitleMain's is_push_open_webview flag so other buttons stay locked and plays the select
 * sound.
 */
using UnityEngine;

namespace ellania.Title
{
	public class TitleWebViewOpener : MonoBehaviour
	{
		[SerializeField]
		private WebViewConnecter webview_connecter_ = null;

		private void _open()
		{
			this.webview_connecter_.setWebViewSettingPreparation();

			//ボタンを押せなくする
			Singleton<TitleMain>.instance.popup_window_custom.setButtonEnable(false);

			Singleton<TitleMain>.instance.is_push_open_webview = true;

			Singleton<TitleMain>.instance.playSe("select");
		}
	}
}
