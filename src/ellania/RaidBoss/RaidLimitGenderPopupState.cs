/*
 * Opens the gender selection window with a title and a message, and finishes the FSM action once
 * the window closes. OnEnter disables the launcher panel, enables the window hit mask, and hooks
 * only the on-screen back button. OnExit restores the panel and removes the button handler.
 */
using System.Collections.Generic;
using HutongGames.Utility;
using HutongGames.PlayMaker;
using UnityEngine;


namespace ellania.RaidBoss
{
	[ActionCategory("RaidBoss/Limit")]
	public class RaidLimitGenderPopupState : FsmStateAction
	{
		private RaidBossMain raid_boss_ = null;

		public RaidLimitGenderPopupState()
		{}

		public override void OnEnter()
		{
			GameSystem.portal_manager._launcher_ctrl.EnablePanel(false);
			raid_boss_ = Singleton<RaidBossMain>.instance;
			raid_boss_.setEnableWindowHitMask(true);
			raid_boss_.back_button.OnClick += _pushBackButton;

			// Left empty, so the window opens without popup buttons from this state.
			List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>> list =
				new List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();

			raid_boss_.openRaidLimitSelectWindow(RaidBossLimitSelectWindow.WindowType.kCharaGenderSelect, "性別を選択してください", "選択した性別のキャラ以外は襲来クエスト\nでは使用できなくなります。", list);
		}

		public override void OnUpdate()
		{
			if ( !raid_boss_.isPopupWindowOpen() )
			{
				Finish();
			}
		}

		public override void OnExit()
		{
			GameSystem.portal_manager._launcher_ctrl.EnablePanel(true);
			raid_boss_.back_button.OnClick -= _pushBackButton;
		}

		/// <summary>
		/// Sends "Back" and also closes the window, so it is not left open after the transition.
		/// </summary>
		private void _pushBackButton()
		{
			Fsm.Event("Back");
			raid_boss_.closeRaidLimitSelectWindow();
		}
	}
}
