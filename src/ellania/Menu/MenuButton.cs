using UnityEngine;

namespace ellania.Menu
{
	public class MenuButton : ellania.Portal.EnableButton
	{
		private string scene_name_;
		
		//
		//! @~english
		//! setter
		//! @~japanese
		//! setter
		//
		public string scene_name
		{
			set { scene_name_ = value; }
		}
		
		//! @~english
		//! button event push
		//! send message
		//! @~japanese
		//! ボタンイベント
		//! SendMessage
		private void push()
		{
			// A button whose scene was never set logs an error instead of sending an empty scene
			// name.
			if ( string.IsNullOrEmpty( scene_name_ ) )
			{
				Debug.LogError( "Scene Nothing" );
				return ;
			}
			
			// Goes through MenuMain so its fade check and scene hand-off apply to every launcher
			// button.
			Singleton<MenuMain>.instance.SendMessage( "_pushLauncherButton" , scene_name_ );
		}
	}
}
