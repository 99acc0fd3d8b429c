/*
 * Runs the awakening top step. It plays the production controller, slides the back button and
 * title to point 1, marks the scene type as kAwakening, and wires the back button and Android back
 * key to _back. OnExit unhooks both and turns the guard collider back on.
 */
using UnityEngine;

namespace ellania.Awakening
{
	[HutongGames.PlayMaker.ActionCategory("Party/Awakening")]
	public class AwakeningTopState : HutongGames.PlayMaker.FsmStateAction
	{
		private AwakeningMain awakening_main_;


		public override void OnEnter()
		{
			awakening_main_ = Singleton<AwakeningMain>.instance;

			awakening_main_.production_ctl.play();

			awakening_main_.back_button_animation.setPoint(1);
			awakening_main_.back_button_uiitem.OnClick += _back;
			awakening_main_.android_back_key.back += _back;

			awakening_main_.title_move.setPoint(1);

			awakening_main_.awakening_scene_type = AwakeningMain.AwakeningSceneType.kAwakening;

			awakening_main_.guard_collider.SetActive(false);

			GameSystem.portal_manager._launcher_ctrl.EnablePanel(true);//BUGエラー回避
		}

		public override void OnExit()
		{
			awakening_main_.android_back_key.back -= _back;
			awakening_main_.back_button_uiitem.OnClick -= _back;

			awakening_main_.guard_collider.SetActive(true);
			GameSystem.portal_manager._launcher_ctrl.EnablePanel(false);//BUGエラー回避
		}

		private void _back()
		{
			// ポップアップが表示されている場合はポップアップを閉じるだけにする
			if(GameSystem.instance.popup_window.gameObject.activeSelf) {
				// While the shared popup is open, back only closes it and re-enables the launcher
				// panel, without leaving the state.
				awakening_main_.playSe("select");
				GameSystem.instance.popup_window.Close();
				GameSystem.portal_manager._launcher_ctrl.EnablePanel(true);//BUGエラー回避
				return;
			}
			awakening_main_.playSe("cancel");
			awakening_main_.main_fsm.SendEvent("Back");
		}
	}
}
