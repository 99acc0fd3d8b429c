/*
 * Entry state of the PvP screen. On entry it hides the launcher panel and marks itself done, and
 * each update waits for the global fade to finish before moving on. It then sends Result when the
 * game data shows a PvP battle just ended, or finishes normally, and in both cases makes the
 * background image visible. A separate download routine loads an asset bundle and, on success,
 * loads the background image into PvPMain and sets the same end flag.
 */
using System.Collections.Generic;
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.PvP
{
    /// <summary>
    /// アクションのカテゴリ名 アクションのメニュー上の名前
    /// </summary>
    [ActionCategory("PvP")]
    public class InitState : FsmStateAction
    {
        // メンバ変数の宣言

        private PvPMain pvp_main_;

        /// <summary>
        /// Gate read by IsEnd; set on entry and again by the bundle success callback.
        /// </summary>
        private bool end_;

        // 状態に入ったとき
        public override void OnEnter()
        {
            pvp_main_ = Singleton<PvPMain>.instance;

            end_ = true;

            GameSystem.portal_manager._launcher_ctrl.EnablePanel( false );
        }

        // 状態の更新時処理
        public override void OnUpdate()
        {
            if (IsEnd())
            {
                SetNextState();
            }
        }

        // 背景のダウンロード開始
        public void download()
        {
            Debug.Log("download");

            // ダウンロードに始まる一連の流れを開始する
            var args = new Dictionary<string, object>();
            args.Add("background", "adv_bg_korakuen");
            // Both outcomes come back through the callbacks; only success sets end_, and failure
            // just logs.
            AssetBundleManager.Load("adv", args, _callbackSuccess, _callbackFailure);
        }
        
        private void _callbackSuccess()
        {
            Debug.Log("Success");
            string back_ground_path = "Assets/Bundles/adv/backgrounds/" + "adv_bg_korakuen" + ".png";
            pvp_main_.back_ground_img_.load(back_ground_path, 0);
            end_ = true;
        }
        
        private void _callbackFailure()
        {
            Debug.Log("Failure");
        }

        private bool IsEnd()
        {
            // The transition waits while the global fade runs, even when end_ is already true.
            if (GameSystem.instance.fade.is_fadeing)
            {
                return false;
            }
           
            return end_;
        }

        // 次の状態を設定
        private void SetNextState()
        {
            Debug.Log("SetNextState()");

            GameData game_data = GameSystem.instance.game_data;
            if (game_data.pvp_battle_flag_)
            {
                Fsm.Event("Result");

            }
            else
            {
                Finish();
            }


            // This runs after the event or Finish call, so the background is shown whichever
            // branch was taken.
            pvp_main_.back_ground_img_.renderer.enabled = true;
        }
    }
}
