/*
 * Locks every menu input, including the buttons, the invite-code collider and the Android back
 * key, and runs MenuMain's close routine. It then loads the scene that MenuMain recorded as next.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Menu
{
	[ActionCategory("Menu")]
	public class MenuEndState : FsmStateAction
	{
		public MenuEndState()
		{
		}

		public override void OnEnter ()
		{
			MenuMain instance = Singleton<MenuMain>.instance;
			instance.setButtonEnable( false );
			instance.event_code_button.collider_.enabled = false;
			instance.android_back_key.enabled =false;
			instance.sceneClose();
  
			GameSystem.scene_manager.setScene( Singleton<MenuMain>.instance.next_scene_name , null );
		}
	}
}
