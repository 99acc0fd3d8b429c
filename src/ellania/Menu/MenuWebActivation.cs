using UnityEngine;


namespace ellania.Menu
{
	public class MenuWebActivation : WebActivationBase
	{	
		public enum MenuWebType
		{
			kHelp		= 0,	//! @~english Help @~japanese ヘルプ
			kContactFrom,		//! @~english Form of inquiries @~japanese お問い合わせフォーム
			kTerms,				//! @~english Service Terms @~japanese 利用規約
			kChargesLaw,		//! @~english Act on Settlement for Special Commercial Transactions @~japanese 特定商取引の決済について
		}
		
		[SerializeField]
		private MenuWebType menu_web_type_ = MenuWebType.kHelp;
		
		private void _open()
		{
			Singleton<MenuMain>.instance.playSe("select");
			
			// Only the URL differs per type; every type goes through the same openWeb call.
			switch ( menu_web_type_ ) {
			case MenuWebType.kHelp:
				open_web_url_ = GameSystem.instance.system_data.help_url;
				break;
			case MenuWebType.kContactFrom:
				open_web_url_ = GameSystem.instance.system_data.contact_form_url;
				break;
			case MenuWebType.kTerms:
				open_web_url_ =  GameSystem.instance.system_data.terms_web_url;
				break;
			case MenuWebType.kChargesLaw:
				open_web_url_ = GameSystem.instance.system_data.charges_law_url;
				break;
			// An unknown type only logs, then openWeb still runs with whatever URL was set before.
			default:
				Debug.Log( "***** MenuWebActivation::_open is UnKonw MenuWebType : " + menu_web_type_ + " *****");
				break;
			}
			
			Debug.Log( "***** " + menu_web_type_ + " *****" );
			openWeb();
		}
	}
}
