/*
 * Runs the state that shows the searched profile window. On entry it plays the window's open
 * animation, enables the block collider, and routes both screen touches and the Android back key
 * to one handler. That handler fires "Touch" and plays the cancel sound. On exit it unsubscribes
 * both, reverses the animation and disables the collider.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Friend
{
	[ActionCategory("Friend")]
	public class SearchProfillPopupState : FsmStateAction
	{
		private SearchSceneMain search_main_instance_ = null;

		public override void OnEnter()
		{
			search_main_instance_ = Singleton<SearchSceneMain>.instance;
			search_main_instance_.event_listener.touchscreen += _touchScreen;
			search_main_instance_.android_back_key.back += _touchScreen;
			search_main_instance_.profill_window.play();
			search_main_instance_.block_collider.enabled = true;
		}

		public override void OnExit()
		{
			// Skips the cleanup if OnEnter never set the instance.
			if( search_main_instance_ != null )
			{
				search_main_instance_.event_listener.touchscreen -= _touchScreen;
				search_main_instance_.android_back_key.back -= _touchScreen;
				search_main_instance_.profill_window.reverse();
				search_main_instance_.block_collider.enabled = false;
			}
		}
		//=====================================================================
		//private function :

		private void _touchScreen()
		{
			//遷移開始
			Fsm.Event( "Touch" );
			search_main_instance_.playSe( "cancel" );
		}
	}
}
