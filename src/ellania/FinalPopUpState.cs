/*
 * Shows a fixed confirmation text in a scaled popup after a follow succeeds, and hides the search
 * area while the popup is up. A screen touch or the Android back key, both routed to one handler,
 * fires "Touch". The block collider is enabled while the popup is shown and disabled again on
 * exit. OnExit unhooks both events only when the search scene singleton still exists.
 */
namespace ellania
{
	namespace Friend 
	{
		[HutongGames.PlayMaker.ActionCategory( "Friend" )]
		public class FinalPopUpState :  HutongGames.PlayMaker.FsmStateAction
		{
			public ScaleAnimation search_popUp_;

			public UnityEngine.TextMesh popup_text_;

			public FinalPopUpState(){}

			public override void OnEnter()
			{
				popup_text_.text = " フォローしました。";

				search_popUp_.play(); 
				Singleton<SearchSceneMain>.instance.search_area.SetActive( false );

				// Touch and back share one handler, so either input dismisses the popup in the
				// same way.
				Singleton<SearchSceneMain>.instance.event_listener.touchscreen   	+= _androidBackButton;
				Singleton<SearchSceneMain>.instance.android_back_key.back        	+= _androidBackButton;
				Singleton<SearchSceneMain>.instance.block_collider.enabled = true;
			}

			public override void OnExit()
			{
				// Unhooking is skipped when the singleton is null, so this does not throw when the
				// search scene instance is gone.
				if( Singleton<SearchSceneMain>.instance != null )
				{
					Singleton<SearchSceneMain>.instance.event_listener.touchscreen -= _androidBackButton;
					Singleton<SearchSceneMain>.instance.android_back_key.back 	-= _androidBackButton;
					Singleton<SearchSceneMain>.instance.block_collider.enabled = false;
				}

				search_popUp_.reverse(); 
			}

			private void _androidBackButton()
			{
				Singleton<SearchSceneMain>.instance.playSe( "select" );
				base.Fsm.Event( "Touch" );
			}
		}
	}
}
