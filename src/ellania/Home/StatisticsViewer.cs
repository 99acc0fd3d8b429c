/*
 * PlayMaker state actions for the home scene: scene setup, tutorial routing and two confirmation
 * popups. HomeSceneSetting starts the scene, prepares the banner web view and finishes.
 * HomeTutorialState picks by the tutorial step whether to show the name-input scene, go to the
 * map, play the opening movie, or just finish. Each popup state hides the banner and hooks the
 * Android back key before opening its window. It then polls every frame until the window is
 * inactive and fires the event chosen by the button callback.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ellania.Home
{
	[HutongGames.PlayMaker.ActionCategory("Home")]
	public class HomeSceneSetting : HutongGames.PlayMaker.FsmStateAction
	{
		public HomeSceneSetting()
		{
		}

		public override void OnEnter()
		{
			ellania.Portal.HomeMain home_main = Singleton<ellania.Portal.HomeMain>.instance;
			home_main.sceneStart();

			home_main.banner_webview_connecter.setWebViewSettingPreparation();

			base.Finish();
		}
	}

	[HutongGames.PlayMaker.ActionCategory("Home")]
	public class HomeTutorialGoMapState : HutongGames.PlayMaker.FsmStateAction
	{
		public HomeTutorialGoMapState() { }

		public override void OnEnter()
		{
			// The tutorial always sends the player to area 1.
			GameSystem.instance.game_data.select_area_id_ = 1;

			Singleton<ellania.Portal.HomeMain>.instance.goToMap();
			GameSystem.scene_manager.setScene("Map", null);
		}
	}

	[HutongGames.PlayMaker.ActionCategory("Home")]
	public class HomeTutorialState : HutongGames.PlayMaker.FsmStateAction
	{
		public HomeTutorialState() { }

		public override void OnEnter()
		{
			// In the MapA step, an InputTutorialData parameter with is_input_name set raises the
			// home popup and fires "UpdateTutorial". Any other non-null parameter, or a null one,
			// goes to the TutorialInputName scene when the home popup is still pending. Otherwise
			// the checks below run.
			if (ellania.Tutorial.TutorialController.sequential_id == ellania.Tutorial.TutorialSequence.MapA)
			{
				object param = GameSystem.scene_manager.getParameter();
				if (param != null)
				{
					// Exact type match; a subclass of InputTutorialData takes the else branch.
					if (typeof(ellania.Tutorial.InputTutorialData) == param.GetType())
					{
						ellania.Tutorial.InputTutorialData scene_param = (ellania.Tutorial.InputTutorialData)param;
						if (scene_param.is_input_name)
						{
							ellania.Tutorial.TutorialController.setTutorialPopup(ellania.Tutorial.TutorialScene.Home);
							base.Fsm.Event("UpdateTutorial");
							return;
						}
					}
					else
					{
						if (ellania.Tutorial.TutorialController.isTutorialPopup(ellania.Tutorial.TutorialScene.Home))
						{
							ellania.Tutorial.TutorialController.setTutorialPopup(ellania.Tutorial.TutorialScene.Home);
							GameSystem.scene_manager.setScene("TutorialInputName", null);
							return;
						}
					}
				}
				else
				{
					if (ellania.Tutorial.TutorialController.isTutorialPopup(ellania.Tutorial.TutorialScene.Home))
					{
						ellania.Tutorial.TutorialController.setTutorialPopup(ellania.Tutorial.TutorialScene.Home);
						GameSystem.scene_manager.setScene("TutorialInputName", null);
						return;
					}
				}
			}

			// Depends on TutorialSequence ordering: every step at or below InputName is sent to
			// area 1 on the map.
			if (ellania.Tutorial.TutorialController.sequential_id <= ellania.Tutorial.TutorialSequence.InputName)
			{
				GameSystem.instance.game_data.select_area_id_ = 1;

				Singleton<ellania.Portal.HomeMain>.instance.goToMap();
				GameSystem.scene_manager.setScene("Map", null);
				return;
			}

			if (ellania.Tutorial.TutorialController.sequential_id == ellania.Tutorial.TutorialSequence.OpeningMovie)
			{
				ellania.Tutorial.TutorialObject tutorial_object = ellania.Tutorial.TutorialController.getTutorialObject().GetComponent<ellania.Tutorial.TutorialObject>();

				// Queues Home as the scene after the movie and starts the movie with the tutorial
				// object's opening anime. addSequence then moves the tutorial to its next step.
				GameSystem.scene_manager.setNextScene("Home", null);
				GameSystem.scene_manager.setScene("Movie", tutorial_object.data.opening_anime);

				ellania.Tutorial.TutorialController.addSequence();
				return;
			}

			// Reached only when no tutorial route applied.
			base.Finish();
		}

		public override void OnExit()
		{
		}
	}

	[HutongGames.PlayMaker.ActionCategory("Home")]
	public class HomeCannotScenePopupState : HutongGames.PlayMaker.FsmStateAction
	{
		ellania.Portal.HomeMain home_main_;
		/// <summary>
		/// Stays empty until OK or the back key sets it to "FINISHED".
		/// </summary>
		string event_name_ = string.Empty;

		public HomeCannotScenePopupState()
		{
		}

		public override void OnEnter()
		{
			home_main_ = Singleton<ellania.Portal.HomeMain>.instance;
			home_main_.android_back_key.back += _back;

			home_main_.banner_webview_control.hide();

			_openWindow();
		}

		public override void OnUpdate()
		{
			// Waits while the shared popup window is still shown; once it closes, the banner is
			// reopened and the stored event is fired.
			if (GameSystem.instance.popup_window.gameObject.activeSelf)
				return;

			home_main_.banner_webview_control.open();

			base.Fsm.Event(event_name_);
		}

		private void _openWindow()
		{
			// The text set by CaltavanStoryItem when a locked row is pushed.
			string message = home_main_.target_open_condition_text;

			List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>> button_handler_list
				= new List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();
			button_handler_list.Add(
				new KeyValuePair<PopupWindow.ButtonType,tk2dButton.ButtonHandlerDelegate>(
					PopupWindow.ButtonType.OK, _pushOkCallBack
				)
			);

			GameSystem.instance.popup_window.Open(message, button_handler_list);
		}

		private void _pushOkCallBack(tk2dButton in_source)
		{
			// The back handler is removed here because this class has no OnExit.
			home_main_.android_back_key.back -= _back;

			home_main_.playSe("select");
			event_name_ = "FINISHED";
		}

		private void _back()
		{
			// Back acts like OK and also closes the window, which lets OnUpdate fire "FINISHED".
			_pushOkCallBack(null);
			GameSystem.instance.popup_window.Close();
		}
	}

	[HutongGames.PlayMaker.ActionCategory("Home")]
	public class HomeCheckBackTitlePopupState : HutongGames.PlayMaker.FsmStateAction
	{
		string event_name_ = string.Empty;

		public HomeCheckBackTitlePopupState()
		{
		}

		public override void OnEnter()
		{
			Singleton<ellania.Portal.HomeMain>.instance.banner_webview_control.hide();
			Singleton<ellania.Portal.HomeMain>.instance.android_back_key.back += _back;

			_openWindow();
		}

		public override void OnUpdate()
		{
			// Polls the custom home popup window, not the shared popup_window used by
			// HomeCannotScenePopupState.
			if (Singleton<ellania.Portal.HomeMain>.instance.home_popup_window_custom.gameObject.activeSelf)
				return;

			base.Fsm.Event(event_name_);
		}

		private void _openWindow()
		{
			string message = "タイトルに戻ります。\nよろしいですか？";

			List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>> button_handler_list
				= new List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();
			button_handler_list.Add(
				new KeyValuePair<PopupWindow.ButtonType,tk2dButton.ButtonHandlerDelegate>(
					PopupWindow.ButtonType.NO, _noCallback
				)
			);
			button_handler_list.Add(
				new KeyValuePair<PopupWindow.ButtonType,tk2dButton.ButtonHandlerDelegate>(
					PopupWindow.ButtonType.YES, _yesCallback
				)
			);

			Singleton<ellania.Portal.HomeMain>.instance.home_popup_window_custom.openPopupWindow(HomePopupWindowCustom.WindowType.ReturnToTitle, string.Empty, message, button_handler_list);
		}

		private void _noCallback(tk2dButton in_source)
		{
			// Only the No path reopens the banner; Yes leaves it hidden while moving on with
			// "Title".
			Singleton<ellania.Portal.HomeMain>.instance.banner_webview_control.open();
			Singleton<ellania.Portal.HomeMain>.instance.playSe("cancel");
			Singleton<ellania.Portal.HomeMain>.instance.android_back_key.back -= _back;
			event_name_ = "Cancel";
		}

		private void _yesCallback(tk2dButton in_source)
		{
			Singleton<ellania.Portal.HomeMain>.instance.playSe("select");
			Singleton<ellania.Portal.HomeMain>.instance.android_back_key.back -= _back;
			event_name_ = "Title";
		}

		private void _back()
		{
			// Back is treated as No, then the custom window is closed so OnUpdate fires "Cancel".
			_noCallback(null);
			Singleton<ellania.Portal.HomeMain>.instance.home_popup_window_custom.Close();
		}
	}
}
