/*
 * Ends the current drama. It unloads the adv bundles and hides the UI camera offset, then either
 * sends NEXT when more dramas are queued or tells the listener that the adventure has ended.
 * Leaving the state clears the backgrounds, characters, camera and message window so the next
 * drama starts fresh.
 */
using UnityEngine;
using HutongGames.PlayMaker;


namespace ellania.Adventure
{
    [ActionCategory("Adventure")]
    public class EndState : AdventureStateBase {
        AdventureSystemMain adv_system_;
        /**
        * @brief OnEnter.
        */
        public override void OnEnter() {
            base.OnEnter();

            AssetBundleManager.Unload("adv");

            // Cached for OnExit, which runs on both the NEXT path and the ending path.
            adv_system_ = adventure_ctl_.adventure_system_main;
            adventure_ctl_.adventure_system_main.ui_camera_offset.SetActive(false);

            // While dramas are still queued, the movie is released and hidden, and the listener is
            // not told that the adventure ended.
            if (adventure_ctl_.drama_data_queue.Count > 0) {
                adv_system_.movie_object.Dispose();
                adv_system_.movie_object.gameObject.SetActive(false);
                adv_system_.movie_background.SetActive(false);
                if (adventure_ctl_.drama_data_queue.Count > 0) {
                    //次のデータを読み込むためにダウンロードステートへ
                    Fsm.Event("NEXT");
                    return;
                }
            }

            adventure_ctl_.adventure_lisnerer.adventureEnd();
        }

        public override void OnExit() {
            //背景を破棄
            adv_system_.back_ground_field.Dispose();
            //背景の位置を補正
            adv_system_.back_ground_field.resetPosition();
            //カメラの位置を補正
            adv_system_.camera_field.resetCamera();
            //キャラを破棄
            adv_system_.charactor_field.Dispose();
            //再度アニメーションをさせるためにカラーを白に戻す
            adv_system_.back_ground_field.bg_color = Color.white;
            adv_system_.back_ground_field.Dispose();
            adv_system_.message_window.back_log.Clear();
            adv_system_.message_window.setName(string.Empty);
            adv_system_.message_window.next_lock = false;
            adv_system_.message_window.resetAnimation();

            base.OnExit();
        }
    }
}
