/*
 * Opens the academy selection window for a raid limited by destination academy, and finishes the
 * FSM action once that window closes. OnEnter disables the launcher panel, stores
 * kDestinationAcademy as limit_type, and lays out the school buttons from the event's limit_list.
 * OnExit re-enables the panel and puts the buttons back in their default positions.
 */
using System.Collections.Generic;
using HutongGames.Utility;
using HutongGames.PlayMaker;
using UnityEngine;

namespace ellania.RaidBoss
{
	[ActionCategory("RaidBoss/Limit")]
	public class RaidLimitAcademyPopupState : RaidPopUpStateBase
	{
		private RaidBossMain raid_main_ = null;

		public RaidLimitAcademyPopupState()
		{}

		public override void OnEnter()
		{
			GameSystem.portal_manager._launcher_ctrl.EnablePanel(false);
			raid_main_ = Singleton<RaidBossMain>.instance;
			raid_main_.setEnableWindowHitMask(false);
			raid_main_.limit_type = (int)RaidBossLimitWindow.LimitType.kDestinationAcademy;

			// Passed empty, so this state adds no popup buttons of its own.
			List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>> list =
				new List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();

			// 選択位置調整
			raid_main_.setSchoolButtonPosition(raid_main_.raid_event_data.event_info.limit_list);

			raid_main_.openRaidLimitSelectWindow(RaidBossLimitSelectWindow.WindowType.kBelongSchoolSelect, string.Empty, "<color=#e34040>選択した所属のキャラ以外は襲来クエスト\nでは使用出来なくなります。\n\n\n</color>", list);
		}

		public override void OnUpdate()
		{
			if ( !raid_main_.isPopupWindowOpen() )
			{
				// Finish lets the FSM follow this state's finished transition.
				Finish();
			}
		}

		public override void OnExit()
		{
			GameSystem.portal_manager._launcher_ctrl.EnablePanel(true);
			raid_main_.schoolButtonPositionDefault();
		}
	}
}
