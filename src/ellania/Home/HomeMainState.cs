/*
 * Main idle state of the home screen: enables buttons, checks the scene-start tutorial timing and
 * shows the launcher panel. Outside a tutorial it hooks the Android back key to the title-return
 * event and opens the banner web view once it has loaded, polling every 0.1 seconds until then.
 * The back-key hook is removed on exit.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using ellania.Tutorial;

namespace ellania.Home
{
	[ActionCategory("Home")]
	public class HomeMainState : FsmStateAction
	{
		private const float update_time_ = 0.1f;

		private Portal.HomeMain	home_main_;

		private bool	is_show_banner_;
		private float	banner_open_timer_;

		public HomeMainState() {}

		public override void OnEnter()
		{
			home_main_ = ellania.Portal.HomeMain.instance;

			home_main_.setButtonEnable( true );

			TutorialController.checkTiming( TutorialTiming.SceneStart );

			GameSystem.portal_manager._launcher_ctrl.EnablePanel(true);

			if( TutorialController.isTutorial( TutorialController.sequential_id ) == false )
			{
				home_main_.android_back_key.back	+= home_main_.backTitleEvent;

				is_show_banner_				= false;
				if( home_main_.banner_webview_control.is_load_end == true )
				{
					_openBanner();
				}
			}
		}

		public override void OnUpdate()
		{
			if( TutorialController.isTutorial( TutorialController.sequential_id ) == false )
			{
				if( is_show_banner_ == false )
				{
					banner_open_timer_ += Time.deltaTime;
					
					if( banner_open_timer_ >= update_time_ )
					{
						if( home_main_.banner_webview_control.is_load_end == true )
						{
							_openBanner();
						}

						// The timer restarts after each poll, loaded or not.
						banner_open_timer_ = 0.0f;
					}
				}
			}
		}
		
		public override void OnExit()
		{
			// Removing a handler that was never added, as in a tutorial, leaves the delegate
			// unchanged.
			home_main_.android_back_key.back	-= home_main_.backTitleEvent;
		}

		private void _openBanner()
		{
			is_show_banner_ = true;
			home_main_.banner_webview_control.open();
		}
	}
}
