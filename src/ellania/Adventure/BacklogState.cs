/*
 * Shows the message back log as a PlayMaker state. Entering disables the scene's buttons, fades in
 * a backdrop and builds the log entries. The state finishes on Escape, on a short tap, or when a
 * movie plays, and exiting reverses each of these steps.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Adventure
{
    [ActionCategory("Adventure")]
    public class BacklogState : AdventureStateBase
    {
        Vector3 old_position_ = Vector3.zero;
        Vector3 delta_position_ = Vector3.zero;
        bool is_touch = false;
        float touch_timer_ = 0f;

        public override void OnEnter()
        {
            base.OnEnter();
            // Button colliders are turned off so taps on the log cannot reach the buttons behind
            // it.
            _setColliderEnabled(false);
            //バックログを表示する
            adventure_ctl_.back_log_object.transform.parent.gameObject.SetActive(true);
            //バックログ背景のフェードイン
            adventure_ctl_.backlog_fade.FadeAlphaTo(0.9f);
            //バックログのメッセージを作る
            adventure_ctl_.back_log_object.createLogMessage(
                adventure_ctl_.adventure_system_main.message_window.back_log);
            // Unhooks _Skip from the back key while the log is open; OnExit hooks it back.
            adventure_ctl_.adventure_system_main.android_back_key.back -=
                adventure_ctl_.adventure_system_main._Skip;
            adventure_ctl_.is_back_log_state = true;
        }

        public override void OnUpdate()
        {
            // A playing movie closes the log at once.
            if (adventure_ctl_.adventure_system_main.movie_object.is_playing)
            {
                _clearLogObject();
            }

            //バックログが有効でなければ有効にする
            if (adventure_ctl_.backlog_fade.is_fadeing == false &&
                adventure_ctl_.back_log_object.gameObject.activeSelf == false)
            {
                adventure_ctl_.back_log_object.gameObject.SetActive(true);
            }

            //バックログを戻る
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                _clearLogObject();
            }
            else if (Input.GetMouseButton(0))
            {
                // The first frame of a press records the start position; later frames add to the
                // hold time and update the drag distance.
                if (is_touch == false)
                {
                    old_position_ = Input.mousePosition;
                    is_touch = true;
                }
                touch_timer_ += Time.deltaTime;
                delta_position_ = old_position_ - Input.mousePosition;
            }
            else if (is_touch == true)
            {
                // On release, a press shorter than 0.6 seconds that moved at most 10 pixels counts
                // as a tap and closes the log. A drag of (6, 8) has a squared length of 100 and
                // still closes it, while (8, 8) gives 128 and does not.
                if (0.0f < touch_timer_ &&
                    touch_timer_ < 0.6f &&
                    delta_position_.sqrMagnitude <= (10 * 10))
                {
                    _clearLogObject();
                }
                touch_timer_ = 0f;
                is_touch = false;
            }
        }

        public override void OnExit()
        {
            _setColliderEnabled(true);
            //バックログを隠す
            adventure_ctl_.back_log_object.transform.parent.gameObject.SetActive(false);
            //バックログ背景のフェードアウト
            adventure_ctl_.backlog_fade.Fadein();
            // The back key component is disabled while _Skip is re-added and then enabled again.
            adventure_ctl_.adventure_system_main.android_back_key.enabled = false;
            adventure_ctl_.adventure_system_main.android_back_key.back +=
                adventure_ctl_.adventure_system_main._Skip;
            adventure_ctl_.adventure_system_main.android_back_key.enabled = true;
        }

        private void _clearLogObject()
        {
            GameSystem.instance.audio_system.PlaySe("cancel");
            //バックログを無効にする
            adventure_ctl_.back_log_object.gameObject.SetActive(false);
            //バックログのメッセージを消す
            adventure_ctl_.back_log_object.destroyLogMessage();
            //AdventureSystemMainのステートを戻す
            Finish();
        }

        private void _setColliderEnabled(bool in_enabled)
        {
            // Stops at the first item that lacks a 2D collider, leaving the items after it
            // unchanged.
            foreach (tk2dUIItem item in adventure_ctl_.adventure_system_main.button_list)
            {
                try
                {
                    item.collider2D.enabled = in_enabled;
                }
                catch (MissingComponentException)
                {
                    break;
                }
            }
        }
    }
}
