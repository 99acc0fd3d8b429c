/*
 * Shows a notice popup with a single OK button and sets next_scene_name to "Map". The OK handler
 * only restores the hit mask and plays a sound; the state finishes on the first update in which
 * the popup's game object is inactive. The Android back key closes the popup explicitly before
 * running the OK handler.
 */
using System.Collections.Generic;

using UnityEngine;

using HutongGames.PlayMaker;

namespace ellania.RaidBoss
{
	[ActionCategory("RaidBoss")]
	public class RaidNoQuestPopupState: FsmStateAction 
	{
		RaidBossMain raid_boss_;
		public override void OnEnter()
		{
			raid_boss_ = Singleton<RaidBossMain>.instance;
			raid_boss_.android_back_key.back += _androidBackButton;
			raid_boss_.setEnableWindowHitMask(false);
			var window_button_list = new List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();
			window_button_list.Add(new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.OK, _pushButton));
			GameSystem.instance.popup_window.Open("レイドボスはまだ発見されていません。", window_button_list);
			raid_boss_.next_scene_name = "Map";

		}

		public override void OnUpdate()
		{
			if(!GameSystem.instance.popup_window.gameObject.activeSelf)
			{
				Finish();
			}
		}

		public override void OnExit()
		{
			raid_boss_.android_back_key.back -= _androidBackButton;
			// The shared popup's window sprite is resized to 600 by 600 whenever this state is
			// left.
			_setPopupWindowScale(600,600);
		}

		void _pushButton(tk2dButton button)
		{
			raid_boss_.setEnableWindowHitMask(true);
			raid_boss_.playSe("select");
			
		}

		void _androidBackButton()
		{
			raid_boss_.setEnableWindowHitMask(true);
			GameSystem.instance.popup_window.Close();
			_pushButton(null);
		}

		void _setPopupWindowScale(float in_width, float in_height)
		{
			// FindChild searches only the direct children for "window". If there is none, the
			// result is null and the GetComponent call throws.
			var scale = GameSystem.instance.popup_window.gameObject.transform.FindChild("window").GetComponent<tk2dSlicedSprite>();
			scale.dimensions = new Vector2(in_width, in_height);
		}

		void _setPopupButtonPosition(Vector3 in_position)
		{
			GameSystem.instance.popup_window.button_list_[0].gameObject.transform.localPosition = in_position;
		}

		void _setMessageTextPosition(Vector3 in_position)
		{
			GameSystem.instance.popup_window.gameObject.transform.FindChild("window").FindChild("message_text").gameObject.transform.localPosition = in_position;
		}
	}
}
