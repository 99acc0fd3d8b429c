/*
 * Shows a yes/no check of the academy chosen in the raid limit flow and turns the answer into an
 * FSM event. OnEnter hooks the on-screen back button and the Android back key, disables the window
 * hit mask, and opens the check window with limit_select's academy text. YES and NO only store
 * "FINISHED" or "Back" in event_name, and OnUpdate sends that event once the popup is no longer
 * open. OnExit removes both input handlers.
 */
using System.Collections.Generic;
using HutongGames.Utility;
using HutongGames.PlayMaker;
using UnityEngine;

namespace ellania.RaidBoss
{
	[ActionCategory("RaidBoss/Limit")]
	public class RaidLimitAcademyConfirmationState : RaidPopUpStateBase
	{
		/// <summary>
		/// Cached in OnEnter; every other member uses it, so they depend on OnEnter having run
		/// first.
		/// </summary>
		private RaidBossMain raid_boss_ = null;

		public RaidLimitAcademyConfirmationState()
		{}

		public override void OnEnter()
		{
			raid_boss_ = Singleton<RaidBossMain>.instance;
			raid_boss_.setEnableWindowHitMask(false);
			raid_boss_.back_button.OnClick += _pushBackButton;
			raid_boss_.android_back_key.back += _androidBackButton;

			// Pairs each popup button with its handler, NO first and then YES.
			List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>> list =
				new List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();

			list.Add(new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(
				PopupWindow.ButtonType.NO, _pushNoButton));
			list.Add(new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(
				PopupWindow.ButtonType.YES, _pushYesButton));

			raid_boss_.openRaidLimitSelectWindow(RaidBossLimitSelectWindow.WindowType.kBelongSchoolCheck, string.Empty, "選択した学園のキャラ以外は襲来クエスト\nでは使用できなくなります。", list);
			// Fills the check window with the text for the academy currently held in limit_select.
			raid_boss_.setSelectSchoolText(raid_boss_.limit_select);
		}

		public override void OnUpdate()
		{
			if ( !raid_boss_.isPopupWindowOpen() )
			{
				// Sends whichever event the last button handler stored.
				Fsm.Event(event_name);
			}
		}

		public override void OnExit()
		{
			raid_boss_.android_back_key.back -= _androidBackButton;
			raid_boss_.back_button.OnClick -= _pushBackButton;
		}

		private void _pushYesButton(tk2dButton button)
		{
			raid_boss_.setEnableWindowHitMask(true);
			raid_boss_.playSe("select");
			event_name = "FINISHED";
		}

		private void _pushNoButton(tk2dButton button)
		{
			raid_boss_.setEnableWindowHitMask(true);
			raid_boss_.playSe("cancel");
			event_name = "Back";
		}

		/// <summary>
		/// Sends "Back" at once, without waiting for the popup to close and without touching the
		/// hit mask.
		/// </summary>
		private void _pushBackButton()
		{
			raid_boss_.playSe("cancel");
			Fsm.Event("Back");
		}

		/// <summary>
		/// Acts as NO and then closes the window itself, so the next OnUpdate finds it closed and
		/// sends "Back".
		/// </summary>
		private void _androidBackButton()
		{
			_pushNoButton(null);
			raid_boss_.closeRaidLimitSelectWindow();
		}
	}
}
