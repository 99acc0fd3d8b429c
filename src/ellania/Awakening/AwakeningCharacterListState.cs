/*
 * Runs the character-list step of the awakening screen. Entering it slides the list in, blocks
 * touches on characters that cannot evolve, despawns the material windows and shows the card
 * counter. Leaving it hides the counter and recomputes the awakening button. The on-screen back
 * button and the Android back key both play the cancel sound and fire the FSM event "Back".
 */
using UnityEngine;

namespace ellania.Awakening
{
	[HutongGames.PlayMaker.ActionCategory("Party/Awakening")]
	public class AwakeningCharacterListState : HutongGames.PlayMaker.FsmStateAction
	{
		private AwakeningMain awakening_main_;
		private AwakeningTop awakening_top_;
		private AwakeningListHolder list_holder_;

		public override void OnEnter()
		{
			awakening_main_ = Singleton<AwakeningMain>.instance;
			list_holder_ = awakening_main_.awakening_list_holder;
			awakening_top_ = awakening_main_.awakening_top;

			// 進化できないキャラクターにスクロールしても触れないように
			list_holder_.noTouchEvolveCharacter();


			// Both handlers are removed in OnExit. Without that pairing, each re-entry would add
			// another _back, and one press would fire "Back" several times.
			awakening_main_.back_button_uiitem.OnClick += _back;
			awakening_main_.android_back_key.back += _back;

			// AwakeningRestorationState's list path puts these widgets at point 1 with resetPoint
			// and leaves the scene parameter set. Seeing that parameter here skips the slide-in,
			// and the check also clears it, so later entries animate again.
			if(!_isRestoration()) {
				awakening_main_.back_button_animation.setPoint(1);
				awakening_main_.title_move.setPoint(1);

				list_holder_.point_move_animation.setPoint(1);
			}


			// 素材ウィンドウを削除
			awakening_top_.material_window_group.pattern_list.allDespawn();

			awakening_main_.awakening_scene_type = AwakeningMain.AwakeningSceneType.kCharacterList;

			awakening_main_.card_list_counter.setCardListCounterPosition(ellania.CardList.CardListCounter.CardListCounterPoint.kIn);
			awakening_main_.guard_collider.SetActive(false);
			GameSystem.portal_manager._launcher_ctrl.EnablePanel(true);//BUGエラー回避
		}

		public override void OnExit()
		{
			awakening_main_.android_back_key.back -= _back;
			awakening_main_.back_button_uiitem.OnClick -= _back;

			// 素材ウィンドウが複数ある場合は覚醒の可否の判定をスキップする
			if(awakening_main_.awakening_top.material_window_group.material_window_list.Count > 1) {
				awakening_main_.awakening_top.awakening_button_controller.noAwakeningMode();
			}else {
				// 進化素材ウィンドウがある場合だけボタンを有効にさせる
				awakening_main_.awakening_top.setAwakeningButton();
			}

			awakening_main_.card_list_counter.setCardListCounterPosition(ellania.CardList.CardListCounter.CardListCounterPoint.kOut);
			awakening_main_.guard_collider.SetActive(true);
			GameSystem.portal_manager._launcher_ctrl.EnablePanel(false);//BUGエラー回避
		}


		private void _back()
		{
			awakening_main_.playSe("cancel");
			base.Fsm.Event("Back");
		}

		private bool _isRestoration()
		{
			// Only an AwakeningRestorationData parameter counts. Any other non-null parameter
			// stays in place and gives false.
			object restoration_data = GameSystem.scene_manager.getParameter();
			if(restoration_data != null) {
				AwakeningRestorationData data = restoration_data as AwakeningRestorationData;
				if(data != null) {
					GameSystem.scene_manager.clearParamater();
					return true;
				}
			}

			return false;
		}
	}

			
}
