/*
 * Runs boss level selection as a PlayMaker state. On entry it sets the title, routes the back
 * button and the Android back key to _pushButton, and opens the level list. It then polls each
 * frame until the list reports is_end: a selection finishes the state, and any other ending sends
 * Back to the main FSM. The handlers are removed when the list ends, on a back press and again on
 * exit, where the removal is guarded against a missing BossSelectMain.
 */
using HutongGames.PlayMaker;

namespace ellania.Boss
{
	////////////////////////////////
	/// @brief ボスのレベル選択
	////////////////////////////////
	[ActionCategory("Boss")]
	public class BossSelectLevelState : FsmStateAction
	{
		public override void  OnEnter()
		{
			Singleton<BossSelectMain>.instance.menu_title.setTitle("boss_title_levelselect");
		
            Singleton<BossSelectMain>.instance.back_button.item.OnClick += this._pushButton;

            Singleton<BossSelectMain>.instance.android_back_key.back += this._pushButton;

			Singleton<BossSelectMain>.instance.level_list.open();
		}
		
		public override void  OnUpdate()
		{         
			// 終了待ち
			if(Singleton<BossSelectMain>.instance.level_list.is_end)
			{
				Singleton<BossSelectMain>.instance.back_button.item.OnClick -= this._pushButton;
                Singleton<BossSelectMain>.instance.android_back_key.back -= this._pushButton;

				// 選ばれて終了した時
				if(Singleton<BossSelectMain>.instance.level_list.is_select)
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
        private void _pushButton()
        {
            // Android向け
            if (Singleton<BossSelectMain>.instance.is_launcher_push) return;

            // Unhooks itself before closing so that a repeated press cannot close the list twice;
            // presses are ignored entirely while is_launcher_push is set.
            Singleton<BossSelectMain>.instance.back_button.item.OnClick -= this._pushButton;
            Singleton<BossSelectMain>.instance.android_back_key.back -= this._pushButton;

            Singleton<BossSelectMain>.instance.playSe("cancel");
            Singleton<BossSelectMain>.instance.level_list.close();
        }

	}

} // namespace
