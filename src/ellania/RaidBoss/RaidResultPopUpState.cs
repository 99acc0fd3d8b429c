/*
 * Opens the raid result popup with one OK button. OK restores the hit mask, deletes the raid list,
 * plays the select sound and sets event_name to "FINISHED". The Android back key closes the popup
 * and then runs the same OK handler, and OnExit removes that subscription.
 */
using System.Collections.Generic;

using UnityEngine;

using HutongGames.PlayMaker;

namespace ellania.RaidBoss
{
	[ActionCategory("RaidBoss")]
	public class RaidResultPopUpState : RaidPopUpStateBase
	{
		RaidBossMain raid_main_ = null;
		public override void OnEnter()
		{
			raid_main_ = Singleton<RaidBossMain>.instance;
			raid_main_.android_back_key.back += _androidBackButton;
			raid_main_.setEnableWindowHitMask(false);
			var window_button_list = new List<KeyValuePair<RaidPopUpWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();
			window_button_list.Add(new KeyValuePair<RaidPopUpWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(RaidPopUpWindow.ButtonType.OK, _PushClose));
			raid_main_.popup_window.Open(RaidPopUpWindow.PopUpWindowType.eRaidResult, string.Empty, window_button_list, true);	
		}

		public override void OnUpdate()
		{
			base.OnUpdate();
		}

		public override void OnExit()
		{
			raid_main_.android_back_key.back -= _androidBackButton;
		}

		void _PushClose(tk2dButton button)
		{
			raid_main_.setEnableWindowHitMask(true);
			raid_main_.deleteRaidList();
			raid_main_.playSe("select");
			
			event_name = "FINISHED";
		}

		void _androidBackButton()
		{
			raid_main_.setEnableWindowHitMask(true);
			raid_main_.popup_window.Close();
			_PushClose(null);
		}

	}
}
