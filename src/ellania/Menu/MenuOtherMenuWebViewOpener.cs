/*
 * Ignores the push once MenuMain has withdrawn web view permission. Otherwise it hides the
 * launcher, prepares the web view, and sets push_display_webview for MenuHelpState to poll.
 */
using UnityEngine;

namespace ellania.Menu
{
	public class MenuOtherMenuWebViewOpener : MonoBehaviour
	{
		[SerializeField]
		private WebViewConnecter webview_connecter_;
		
		
		private void _open()
		{
			if ( !Singleton<MenuMain>.instance.is_webview_open_permit )
				return ;
				
			GameSystem.portal_manager._launcher_ctrl.EnablePanel( false );
			webview_connecter_.setWebViewSettingPreparation();
			Singleton<MenuMain>.instance.push_display_webview = true;
			Singleton<MenuMain>.instance.playSe( "select" );
		}
	}
}
