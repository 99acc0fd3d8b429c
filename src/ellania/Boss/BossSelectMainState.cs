/*
 * Runs the area menu step as a PlayMaker state, in the same pattern as the level state. It sets
 * the title, hooks the back button and the Android back key to _pushButton, and opens the area
 * menu. It then polls until the menu reports is_end, and finishes on a selection or sends Back to
 * the main FSM. On entry it also sends StartTutorial when TutorialController reports the boss
 * battle tutorial popup is due.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using ellania.Tutorial;

namespace ellania.Boss
{
	////////////////////////////////
	/// @brief ボスのメニュー選択部分
	////////////////////////////////
	[ActionCategory("Boss")]
	public class BossSelectMainState : FsmStateAction
	{
		public override void OnEnter()
		{
			// 画面上部のメニュータイトル
			Singleton<BossSelectMain>.instance.menu_title.setTitle("boss_title_bossselect");
		
            Singleton<BossSelectMain>.instance.back_button.item.OnClick += this._pushButton;
            Singleton<BossSelectMain>.instance.android_back_key.back += this._pushButton;

			Singleton<BossSelectMain>.instance.area_menu.open();

			// チュートリアル起動確認
			if (TutorialController.isTutorialPopup(TutorialScene.BossBattle))
			{
				base.Fsm.Event("StartTutorial");
			}
		}

		public override void  OnUpdate()
		{         
			// 終了待ち
			if(Singleton<BossSelectMain>.instance.area_menu.is_end)
			{
				Singleton<BossSelectMain>.instance.back_button.item.OnClick -= this._pushButton;
                Singleton<BossSelectMain>.instance.android_back_key.back -= this._pushButton;

				// 選ばれて終了した時
				if(Singleton<BossSelectMain>.instance.area_menu.is_select)
					Finish();
				else // エスケープ等のキャンセル
					Singleton<BossSelectMain>.instance.main_fsm.SendEvent("Back");
			}
		}

	    public override void OnExit()
	    {
            if (Singleton<BossSelectMain>.instance != null)
            {
                Singleton<BossSelectMain>.instance.back_button.item.OnClick -= this._pushButton;
                Singleton<BossSelectMain>.instance.android_back_key.back -= this._pushButton;
            }
	    }


        //------------------------------------------
        /// @brief バックボタンくり
        //------------------------------------------
        private void _pushButton(){

            // Android向け
            if (Singleton<BossSelectMain>.instance.is_launcher_push) return;

            // A back press is also dropped, not queued, while the area menu reports is_move.
            if (Singleton<BossSelectMain>.instance.area_menu.is_move) return;

            // Handlers are removed before closing, so a second press made before is_end is seen
            // cannot call close again.
            Singleton<BossSelectMain>.instance.back_button.item.OnClick -= this._pushButton;
            Singleton<BossSelectMain>.instance.android_back_key.back -= this._pushButton;

            Singleton<BossSelectMain>.instance.playSe("cancel");
            Singleton<BossSelectMain>.instance.area_menu.close();
        }

	}

} // namespace
