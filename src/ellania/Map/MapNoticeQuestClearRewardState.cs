/*
 * Plays the quest clear reward sequence when rewards exist, and finishes at once otherwise. The
 * sequence runs in three phases tracked by two flags. First the intro animation ends and the popup
 * opens (is_open_). Then the popup closes and the animation replays from the zero position
 * (is_anim_). When that replay ends, the state finishes and the animation object is hidden.
 */
namespace ellania.Map {
	/// <summary>
	/// クエストクリア報酬表示.
	/// </summary>
	[HutongGames.PlayMaker.ActionCategory("Map")]
	public class MapNoticeQuestClearRewardState : HutongGames.PlayMaker.FsmStateAction 
	{
		private MapMain map_main_ = null;
		private TranslationAnimation quest_clear_trans_animation_ = null;
		private bool is_open_ = false;
		private bool is_anim_ = false;

		public MapNoticeQuestClearRewardState () {}

		public override void OnEnter()
		{
			map_main_ = MapMain.instance;
			quest_clear_trans_animation_ = map_main_.map_popup_window_parameter_setting_connecter.quest_clear_reward.quest_clear_reward_ctrl.quest_clear_trans_animation;

			// A null or empty reward array skips everything, and the animation object is hidden so
			// it does not linger.
			if (GameSystem.instance.game_data.quest_clear_reward_ != null && GameSystem.instance.game_data.quest_clear_reward_.Length != 0) {
				map_main_.scene_fade.FadeAlphaTo(Constants.kPopupFadeAlpha);
				map_main_.is_notice_fade_active = true;
				map_main_.map_popup_window_parameter_setting_connecter.quest_clear_reward.quest_clear_reward_ctrl.init();
				map_main_.playSe("common_chapterclear");
				quest_clear_trans_animation_.gameObject.SetActive(true);
				quest_clear_trans_animation_.play();
			} else {
				quest_clear_trans_animation_.gameObject.SetActive(false);
				Finish();
			}
		}

		public override void OnUpdate()
		{
			// The first time the animation ends with no popup open, the popup is shown. The second
			// time, after the replay, is_anim_ is set and the state finishes instead.
			if (quest_clear_trans_animation_.isEnd() && !is_open_) {
				if (is_anim_) {
					is_anim_ = false;
					Finish();
					quest_clear_trans_animation_.gameObject.SetActive(false);
					return;
				}
				is_open_ = true;
				_openWindow();
			} else if (!MapMain.instance.map_popup_window_custom.gameObject.activeSelf && is_open_) {
				is_open_ = false;
				is_anim_ = true;
				quest_clear_trans_animation_.base_position = UnityEngine.Vector3.zero;
				quest_clear_trans_animation_.play();
			}
		}

		private void _openWindow()
		{
			string title = map_main_.map_popup_window_parameter_setting_connecter.quest_clear_reward.quest_clear_reward_ctrl.popup_title;
			string message = map_main_.map_popup_window_parameter_setting_connecter.quest_clear_reward.quest_clear_reward_ctrl.popup_message;
			
			System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>> buttons = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();
			buttons.Add(new System.Collections.Generic.KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.OK, _pushOkCallBack));

			MapMain.instance.map_popup_window_custom.openPopupWindow(MapPopupWindowCustom.WindowType.QuestClearReward, title, message, buttons);

			// The back key is hooked only while the popup is up; _pushOkCallBack removes it.
			map_main_.android_back_key.back += _pushBack;
		}

		private void _pushOkCallBack(tk2dButton in_source)
		{
			map_main_.playSe("select");
			map_main_.android_back_key.back -= _pushBack;
		}

		/// <summary>
		/// Same cleanup as OK, with no source button, plus closing the popup, which the OK callback
		/// does not do.
		/// </summary>
		private void _pushBack()
		{
			_pushOkCallBack(null);
			MapMain.instance.map_popup_window_custom.Close();
		}
	}
}
