/*
 * Checks the selected character gender before the limit is sent, and maps the answer to an FSM
 * event. OnEnter hooks the back button and the Android back key, disables the window hit mask, and
 * opens the gender check window with limit_select's text. YES stores "FINISHED" and NO stores
 * "Back" in event_name, and OnUpdate sends that event after the popup closes. OnExit unhooks both
 * inputs.
 */
using System.Collections.Generic;
using HutongGames.Utility;
using HutongGames.PlayMaker;
using UnityEngine;

namespace ellania.RaidBoss
{
	[ActionCategory("RaidBoss/Limit")]
	public class RaidLimitGenderConfirmationState : RaidPopUpStateBase
	{
		private RaidBossMain raid_main_ = null;

		public RaidLimitGenderConfirmationState()
		{}

		public override void OnEnter()
		{
			raid_main_ = Singleton<RaidBossMain>.instance;
			raid_main_.back_button.OnClick += _pushBackButton;
			raid_main_.android_back_key.back += _androidBackButton;
			raid_main_.setEnableWindowHitMask(false);

			List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>> list =
				new List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();

			list.Add(new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(
				PopupWindow.ButtonType.NO, _pushNoButton));
			list.Add(new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(
				PopupWindow.ButtonType.YES, _pushYesButton));

			raid_main_.openRaidLimitSelectWindow(RaidBossLimitSelectWindow.WindowType.kCharaGenderCheck, string.Empty, string.Empty, list);
			// Sets the gender text for the value in limit_select on the window just opened.
			raid_main_.setSelectGengerText(raid_main_.limit_select);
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
			raid_main_.android_back_key.back -= _androidBackButton;
			raid_main_.back_button.OnClick -= _pushBackButton;
		}

		private void _pushYesButton(tk2dButton button)
		{
			raid_main_.playSe("select");
			raid_main_.setEnableWindowHitMask(true);
			event_name = "FINISHED";
		}

		private void _pushNoButton(tk2dButton button)
		{
			raid_main_.playSe("cancel");
			raid_main_.setEnableWindowHitMask(true);
			event_name = "Back";
		}

		/// <summary>
		/// Sends "Back" straight away, then calls _pushNoButton, which plays the cancel sound and
		/// stores "Back" in event_name as well.
		/// </summary>
		private void _pushBackButton()
		{
			Fsm.Event("Back");
			raid_main_.setEnableWindowHitMask(true);
			_pushNoButton(null);
		}

		/// <summary>
		/// Takes the same steps as _pushBackButton; the popup window is not closed here.
		/// </summary>
		private void _androidBackButton()
		{
			Fsm.Event("Back");
			raid_main_.setEnableWindowHitMask(true);
			_pushNoButton(null);
		}
	}
}
