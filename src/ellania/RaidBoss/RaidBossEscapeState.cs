/*
 * Shows a popup with a single OK button when the selected raid boss can no longer be fought. On
 * entry it also clears the saved restoration data and the scene parameter, and points
 * next_scene_name back at "RaidBoss". Pressing OK finishes the state. The Android back key closes
 * the popup itself and then goes through the same OK path.
 */
using UnityEngine;
using System.Collections.Generic;
using HutongGames.PlayMaker;

namespace ellania.RaidBoss
{
	[ActionCategory("RaidBoss")]
	public class RaidBossEscapeState: FsmStateAction 
	{
		private RaidBossMain raid_boss_;
		public override void OnEnter()
		{
			var window_button_list = new List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();
			window_button_list.Add(new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.OK, _pushOkButton));
			raid_boss_ = Singleton<RaidBossMain>.instance;

			raid_boss_.setEnableWindowHitMask(false);
			GameSystem.instance.popup_window.Open("この敵は逃走済みです。", window_button_list);
			raid_boss_.next_scene_name = "RaidBoss";
			raid_boss_.raid_restoration_data = null;
			GameSystem.scene_manager.setParamater(null);
			raid_boss_.android_back_key.back += _pushAndroidBackKey;
		}

		public override void OnExit()
		{
			raid_boss_.android_back_key.back -= _pushAndroidBackKey;
		}
		
		void _pushOkButton(tk2dButton button)
		{
			raid_boss_.playSe("select");
			Finish();
		}

		void _pushAndroidBackKey()
		{
			// Unsubscribing here, and again in OnExit, stops a second back press from running this
			// handler before the state has exited.
			raid_boss_.android_back_key.back -= _pushAndroidBackKey;
			GameSystem.instance.popup_window.Close();
			_pushOkButton(null);
		}
	}
}
