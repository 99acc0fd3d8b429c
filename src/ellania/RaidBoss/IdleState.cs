/*
 * On entry this puts the raid screen into its idle layout. It hides the relief object, moves the
 * info window, banner and back button to point 1, and shows the raid boss list count as text. The
 * back button is hooked on entry and unhooked on exit, and pressing it sends Back to the main FSM.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using ellania.RaidBoss;

namespace ellania.RaidBoss {
    /// <summary>
    /// 待機class.
    /// </summary>
    [ActionCategory("RaidBoss")]
    public class IdleState : FsmStateAction {
        private RaidBossMain raid_boss_;

        public override void OnEnter() {
            raid_boss_      = Singleton<RaidBossMain>.instance;

            raid_boss_.relief.SetActive(false);
            raid_boss_.raid_info_window.info_move.setPoint( 1 );
            raid_boss_.raid_baner_move.setPoint( 1 );

            raid_boss_.raid_boss_list_num.text  = raid_boss_.raid_boss_list.item_list.Count.ToString();

            raid_boss_.back_button.OnClick      += _pushBack;
            raid_boss_.back_button_move.setPoint(1);
        }
        
        public override void OnExit() {
            raid_boss_.back_button.OnClick      -= _pushBack;
        }

        private void _pushBack() {
            raid_boss_.main_fsm.SendEvent("Back");
        }
    }
}
