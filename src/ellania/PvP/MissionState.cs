/*
 * Shows the mission popup over the PvP screen. On entry it activates the popup object, fades the
 * shared mask to half alpha, plays the scale-in animation and initialises the top mission display.
 * A back key or back button press plays the cancel sound, fades the mask out and reverses the
 * animation. Once the fade and the animation have both finished, the state sends the event name
 * held in PvPMain.next_state_name, which TopState and SearchMainState set before opening the
 * popup.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.PvP
{
    /// <summary>
    /// アクションのカテゴリ名 アクションのメニュー上の名前
    /// </summary>
    [ActionCategory("PvP")]
    public class MissionState : FsmStateAction
    {
        // メンバ変数の宣言

        private PvPMain pvp_main_;

        public GameObject  active_object_;
        public ScaleAnimation scale_anime_;

        /// <summary>
        /// Set only by Back, so the popup stays open until the player dismisses it.
        /// </summary>
        private bool end_;


        // 状態に入ったとき
        public override void OnEnter()
        {
            pvp_main_ = Singleton<PvPMain>.instance;

            active_object_.SetActive(true);

            pvp_main_.popup_mask_.FadeAlphaTo(0.5f);
            scale_anime_.play();
            end_ = false;

            pvp_main_.InitTopMission();

            // イベント登録
            pvp_main_.android_back_key.back += Back;

            pvp_main_.event_listener.back += Back;
        }

        // 状態が離れたとき
        public override void OnExit()
        {
            active_object_.SetActive(false);

            // イベント解除
            pvp_main_.android_back_key.back -= Back;

            // Removing both handlers on exit keeps Back from firing while a later state owns the
            // back key and back button.
            pvp_main_.event_listener.back -= Back;
        }

        // 状態の更新時処理
        public override void OnUpdate()
        {
            if (IsEnd())
            {
                Fsm.Event(pvp_main_.next_state_name);
            }
        }
        
        private bool IsEnd()
        {
            if (pvp_main_.popup_mask_.is_fadeing)
            {
                return false;
            }

            if (!scale_anime_.isEnd())
            {
                return false;
            }
            
            return end_;
        }

        private void Back()
        {
            pvp_main_.PlaySeCancel();

            pvp_main_.popup_mask_.FadeAlphaTo(0.0f);
            scale_anime_.reverse();

            end_ = true;
        }
    }
}
