/*
 * Shows the mission detail popup for the current quest. On entry it dims the scene, disables the
 * back button's collider and the party buttons, and rebuilds the mission list from the quest's
 * missions. It then opens the popup and hooks the Android back key. OnUpdate polls the popup; once
 * it is hidden, the buttons are restored and the stored event is sent. The close callback, reached
 * either from the close button or from the back key, sets that event and undoes the fade and the
 * panel lock.
 */
namespace ellania.Map {
	/// <summary>
	/// クエストのミッションを確認する.
	/// </summary>
	[HutongGames.PlayMaker.ActionCategory("Map")]	
	public class MapMissionCheckPopupState : HutongGames.PlayMaker.FsmStateAction {
		private MapMain map_main_ = null;
		/// <summary>
		/// Only set by _pushCloseCallBack; OnUpdate sends whatever it holds when the popup becomes
		/// inactive.
		/// </summary>
		private string event_name_ = string.Empty;

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public MapMissionCheckPopupState() {
		}

		public override void OnEnter()
		{
			map_main_ = MapMain.instance;
			GameSystem.portal_manager._launcher_ctrl.EnablePanel(false);
			map_main_.scene_fade.FadeAlphaTo(Constants.kPopupFadeAlpha, 0.5f);
			map_main_.map_point_move_animation_manager.back_button_move_animation.collider2D.enabled = false;
			map_main_.map_party.setButtonEvent(false, true);

			// Clears the old items first, so missions from a previous quest do not pile up in the
			// list.
			if (map_main_.mission_list.item_object_list.Count != 0) {
				map_main_.mission_list.deleteItemList();
			}

			// ミッションデータを変換
			map_main_.mission_list.createItemList(_setMission(map_main_.quest_list.current_quest_data.mission));

			// Resets each item's scale to one, so every item shows at normal size.
			foreach (System.Collections.Generic.KeyValuePair<MissionData, UnityEngine.Transform> item in map_main_.mission_list.item_object_list) {
				item.Value.localScale = UnityEngine.Vector3.one;
			}

			_openWindow();
			map_main_.android_back_key.back += _back;
		}

		public override void OnUpdate()
		{
			if (!MapMain.instance.map_popup_window_custom.gameObject.activeSelf) {
				MapMain.instance.map_party.setButtonEvent(true, true);
				MapMain.instance.map_point_move_animation_manager.back_button_move_animation.collider2D.enabled = true;
				MapMain.instance.map_point_move_animation_manager.back_button_move_animation.transform.FindChild("ButtonMask").gameObject.SetActive(false);
				// Fires on the first frame the popup is found inactive, after the back button and
				// party buttons have been turned back on.
				Fsm.Event(event_name_);
			}
		}

		/// <summary>
		/// ポップアップウインドを開く.
		/// </summary>
		private void _openWindow() 
		{
			string title = string.Empty;
			string popup_window = string.Empty;
			System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>> buttons = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();
			
			buttons.Add(new System.Collections.Generic.KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.CLOSE, _pushCloseCallBack));

			title = "ミッション詳細";
			
			// No message text is passed; the mission items built in OnEnter make up the body.
			MapMain.instance.map_popup_window_custom.openPopupWindow(MapPopupWindowCustom.WindowType.FreeQuestMissionCheck, title, popup_window, buttons);
		}

		/// <summary>
		/// 閉じるボタンを押した時に呼ばれる.
		/// </summary>
		/// <param name="in_source">In_source.</param>
		private void _pushCloseCallBack (tk2dButton in_source)
		{
			// Unsubscribes first, so a later back-key press cannot run the close path a second
			// time.
			map_main_.android_back_key.back -= _back;
			map_main_.playSe("cancel");
			map_main_.quest_list.scroll_collider.enabled = true;
			event_name_ = "Close";
			map_main_.scene_fade.FadeAlphaTo(0.0f, 0.5f);
			GameSystem.portal_manager._launcher_ctrl.EnablePanel(true);
		}

		/// <summary>
		/// ミッションのデータを設定.
		/// </summary>
		/// <returns>Mission data list.</returns>
		/// <param name="in_mission">In mission.</param>
		private System.Collections.Generic.List<MissionData> _setMission(Mission[] in_mission)
		{
			Mission[] missions = in_mission;
			System.Collections.Generic.List<MissionData> list = new System.Collections.Generic.List<MissionData>();
			
			// The mission id is just the array index: three missions get ids 0, 1 and 2, in order.
			for (int i = 0; i < in_mission.Length; i++) {
				MissionData mission_data = new MissionData();
				mission_data.mission_id_ = i;
				mission_data.mission_ = missions[i];
				
				list.Add(mission_data);
			}
			
			return list;
		}

		/// <summary>
		/// Runs the same cleanup as the close button, with no source button, and also closes the
		/// window itself, since the callback does not close it.
		/// </summary>
		private void _back()
		{
			_pushCloseCallBack(null);
			MapMain.instance.map_popup_window_custom.Close();
		}
	}
}
