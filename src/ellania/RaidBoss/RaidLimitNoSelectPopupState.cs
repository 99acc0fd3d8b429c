/*
 * Shows a single-button OK popup about the limit when there is only one choice, then leaves
 * through an FSM event. The message comes from getNoLimitMessage, using the limit_type and
 * limit_select set by the init state. OK plays the select sound and stores "FINISHED", and
 * OnUpdate sends event_name once the popup has closed. The launcher panel stays disabled while
 * this state runs.
 */
using System.Collections.Generic;
using HutongGames.Utility;
using HutongGames.PlayMaker;
using UnityEngine;

namespace ellania.RaidBoss
{
	[ActionCategory("RaidBoss/Limit")]
	public class RaidLimitNoSelectPopupState : RaidPopUpStateBase
	{
		private RaidBossMain raid_main_ = null;

		public RaidLimitNoSelectPopupState()
		{}

		public override void OnEnter()
		{
			GameSystem.portal_manager._launcher_ctrl.EnablePanel(false);
			raid_main_ = Singleton<RaidBossMain>.instance;
			raid_main_.back_button.OnClick += _pushBackButton;
			raid_main_.android_back_key.back += _androidBackButton;
			raid_main_.setEnableWindowHitMask(false);

			List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>> list =
				new List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();

			list.Add(new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(
				PopupWindow.ButtonType.OK, _pushOkButton));

			// The text depends on both the limit type and the single selected value.
			string message = raid_main_.getNoLimitMessage(raid_main_.limit_type, raid_main_.limit_select);

			raid_main_.openRaidLimitSelectWindow(RaidBossLimitSelectWindow.WindowType.kSelectTypeOne, string.Empty, message, list);
		}

		public override void OnUpdate()
		{
			if ( !raid_main_.isPopupWindowOpen() )
			{
				Fsm.Event(event_name);
			}
		}

		public override void OnExit()
		{
			GameSystem.portal_manager._launcher_ctrl.EnablePanel(true);
			raid_main_.android_back_key.back -= _androidBackButton;
			raid_main_.back_button.OnClick -= _pushBackButton;
		}

		private void _pushOkButton(tk2dButton button)
		{
			raid_main_.playSe("select");
			raid_main_.setEnableWindowHitMask(true);
			event_name = "FINISHED";
		}

		/// <summary>
		/// Acts as OK and then closes the window, so the next OnUpdate sends "FINISHED" and not a
		/// back event.
		/// </summary>
		private void _pushBackButton()
		{
			_pushOkButton(null);
			raid_main_.closeRaidLimitSelectWindow();
		}

		/// <summary>
		/// The Android back key behaves exactly like the on-screen back button.
		/// </summary>
		private void _androidBackButton()
		{
			_pushBackButton();
		}
	}
}
