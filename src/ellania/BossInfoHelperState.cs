/*
 * Opens the helper selection menu with its title and back button, then polls BossInfoMain flags
 * each frame. The back button and the Android back key both route to _pushButton, which closes the
 * menu pieces. The state leaves only once is_helper_end becomes true, and is_helper_select then
 * chooses between Finish and a Back event on the main FSM. Handlers are removed on each exit path,
 * so repeated entries do not stack subscriptions.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using ellania.State;

//---------------------------------
//! @breaf ボスシステムメインフロー
//---------------------------------

namespace ellania{
namespace Boss {
	[ActionCategory( "Boss" )]
	public class BossInfoHelperState : ConnectionBaseState  {
		public override void OnEnter()
		{
			Singleton<BossInfoMain>.instance.menu_title.setTitle("map_guest_title");
			Singleton<BossInfoMain>.instance.back_button.item.OnClick += _pushButton;
			Singleton<BossInfoMain>.instance.android_back_key.back += _pushButton;
			
			Singleton<BossInfoMain>.instance.friend_menu.open();
			Singleton<BossInfoMain>.instance.menu_title.open();
			Singleton<BossInfoMain>.instance.back_button.open();

			// Both flags are cleared on entry so values left from an earlier visit cannot end the
			// state at once.
			Singleton<BossInfoMain>.instance.is_helper_end = false;
			Singleton<BossInfoMain>.instance.is_helper_select = false;
		}
		
		public override void OnUpdate()
		{
			if( Singleton<BossInfoMain>.instance.is_helper_end ){
				Singleton<BossInfoMain>.instance.is_helper_end = false;
				
				Singleton<BossInfoMain>.instance.back_button.item.OnClick -= _pushButton;
				Singleton<BossInfoMain>.instance.android_back_key.back -= _pushButton;
				
				Singleton<BossInfoMain>.instance.friend_list.gameObject.SetActive(false);

				if( Singleton<BossInfoMain>.instance.is_helper_select ){
					Singleton<BossInfoMain>.instance.is_helper_select = false;
					Finish();
				}else{
					Singleton<BossInfoMain>.instance.main_fsm.SendEvent("Back");
				}
			}
			
		}

		public override void OnExit()
		{
			
			// The null check lets OnExit run without touching handlers when no BossInfoMain
			// instance is available.
			if( Singleton<BossInfoMain>.instance != null ){
				Singleton<BossInfoMain>.instance.back_button.item.OnClick -= _pushButton;
				Singleton<BossInfoMain>.instance.android_back_key.back -= _pushButton;
			}
		}
		
		void _pushButton(){
                        // Presses are ignored while launching, while helpers are moving or while
                        // character info is shown, and the handlers stay attached in those cases.
                        if (Singleton<BossInfoMain>.instance.is_launcher_push)
                        {
                            return;
                        }
			if (Singleton<BossInfoMain>.instance.is_helper_move)
			{
				return;
			}
			if (Singleton<BossInfoMain>.instance.is_chara_info)
			{
				return;
			}
			
			// Unsubscribing first makes a second press before the close finishes do nothing.
			Singleton<BossInfoMain>.instance.back_button.item.OnClick -= _pushButton;
			Singleton<BossInfoMain>.instance.android_back_key.back -= _pushButton;

			Singleton<BossInfoMain>.instance.playSe("cancel");

			Singleton<BossInfoMain>.instance.friend_menu.close();
			Singleton<BossInfoMain>.instance.menu_title.close();
			Singleton<BossInfoMain>.instance.back_button.close();
		}


	}
}
}
