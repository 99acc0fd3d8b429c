/*
 * Opponent search screen. On entry it subscribes the back, go, re-search and mission handlers,
 * slides the back button in if it sits at or beyond the off-screen position and is idle, and
 * enables the go and re-search buttons. Go disables both buttons, slides the back button out and
 * spends one unit of the time-recovered value at SPIRIT_INDEX, updating the header and sending Go;
 * when none is left it sends Error and hides the launcher panel. The other handlers store an event
 * name in PvPMain.next_state_name, which later states read to know where to go next.
 */
using UnityEngine;
using ellania.Portal;
using HutongGames.PlayMaker;

namespace ellania.PvP
{
    /// <summary>
    /// アクションのカテゴリ名 アクションのメニュー上の名前
    /// </summary>
    [ActionCategory("PvP")]
    public class SearchMainState : FsmStateAction
    {
        // メンバ変数の宣言

        private const int SPIRIT_INDEX = 1;

        private PvPMain pvp_main_;
        public BoxCollider2D box_go_;
        public BoxCollider2D box_research_;


        // 状態に入ったとき　
        public override void OnEnter()
        {
            pvp_main_ = Singleton<PvPMain>.instance;

            pvp_main_.android_back_key.back += Back;

            pvp_main_.event_listener.back += Back;
            pvp_main_.event_listener.go += Go;
            pvp_main_.event_listener.research += ReSearch;
            pvp_main_.event_listener.mission += Mission;

            // 戻るボタンを表示
            if( pvp_main_.back_button_trans_anime_.transform.position.x <= pvp_main_.BACK_DISPLAY_OUT )
            {
                // アニメーションしていなければ、アニメーション開始
                if( pvp_main_.back_button_trans_anime_.isEnd() )
                {
                    pvp_main_.back_button_trans_anime_.play();
                }
            }

            // Both buttons are re-enabled on every entry because Go disables them and this state
            // can be entered again.
            box_go_.enabled       = true;
            box_research_.enabled = true;
        }

        // 状態が離れたとき
        public override void OnExit()
        {
            pvp_main_.android_back_key.back -= Back;

            pvp_main_.event_listener.back -= Back;
            pvp_main_.event_listener.go -= Go;
            pvp_main_.event_listener.research -= ReSearch;
            pvp_main_.event_listener.mission -= Mission;
        }
        private void Back()
        {
            pvp_main_.PlaySeCancel();
            pvp_main_.next_state_name = "Back";
            Fsm.Event(pvp_main_.next_state_name);
        }
        private void Go()
        {
            GameData game_data = GameSystem.instance.game_data;

            box_go_.enabled = false;
            box_research_.enabled = false;
            pvp_main_.back_button_trans_anime_.reverse();

            UserData user_data = game_data.user_data;
            // The count is copied into a local, decremented and written back: with 3 left, the
            // stored value becomes 2 and the header shows 2 against the same max and recovery
            // time.
            int spirit = game_data.user_data.time_recover[SPIRIT_INDEX].val;
            if( spirit > 0 )
            {
                spirit--;
                HeaderController header_controller = GameSystem.portal_manager._header_ctrl;
                user_data.time_recover[SPIRIT_INDEX].val = spirit;
                header_controller.SetSpirit( user_data.time_recover[SPIRIT_INDEX].val, user_data.time_recover[SPIRIT_INDEX].max, user_data.time_recover[SPIRIT_INDEX].time_recover_sec );
                Fsm.Event("Go");
            }
            else
            {
                // エラー処理
                Fsm.Event("Error");
                GameSystem.portal_manager._launcher_ctrl.EnablePanel( false );
            }
        }
        private void ReSearch()
        {
            GameSystem.portal_manager._launcher_ctrl.EnablePanel( false );
            pvp_main_.PlaySeSelect();
            pvp_main_.back_button_trans_anime_.reverse();
            pvp_main_.next_state_name = "ReSearch";
            Fsm.Event(pvp_main_.next_state_name);
        }
        private void Mission()
        {
            GameSystem.portal_manager._launcher_ctrl.EnablePanel( false );
            pvp_main_.PlaySeSelect();
            // MissionState sends next_state_name when its popup closes, so storing Search here
            // returns the flow to the search screen.
            pvp_main_.next_state_name = "Search";
            Fsm.Event("Mission");
        }
    }
}
