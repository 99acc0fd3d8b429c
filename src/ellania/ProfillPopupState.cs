/*
 * Shows the profile window and waits for any screen touch or the Android back key, both of which
 * fire "OK" with the cancel sound. The window plays on entry and reverses on exit. The block
 * collider is enabled while it is open.
 */
namespace ellania
{
	namespace Friend
	{
		[HutongGames.PlayMaker.ActionCategory( "Friend" )]
		public class ProfillPopupState :  HutongGames.PlayMaker.FsmStateAction
		{
			FriendMain friendmain_instance_;

			public ProfillPopupState(){}

			public override void OnEnter()
			{
				friendmain_instance_ = Singleton<FriendMain>.instance;
				// Touch and back are bound to the same handler, so either one closes the window.
				friendmain_instance_.event_listener.touchscreen += this._touchScreen;
				friendmain_instance_.android_back_key.back 	+= this._touchScreen;
				
				friendmain_instance_.profill_window.play();

				friendmain_instance_.block_collider.enabled = true;
			}

			public override void OnExit()
			{
				friendmain_instance_.event_listener.touchscreen -= this._touchScreen;
				friendmain_instance_.android_back_key.back 	-= this._touchScreen;
				friendmain_instance_.profill_window.reverse();
			}

			private void _touchScreen()
			{
				base.Fsm.Event( "OK" );
				friendmain_instance_.playSe( "cancel" );
			}
		}
	}
}
