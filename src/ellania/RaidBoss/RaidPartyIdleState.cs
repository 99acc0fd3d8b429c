/*
 * Waits on the party screen for a party button or a back input. Entering sets push_party_button to
 * -1, enables the party buttons, and hooks the back button and Android back key; exit undoes all
 * three. On back, the party, cost and back button slide to point 0, the title panel is removed,
 * and PartyBack is raised.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using ellania.Setting;
using ellania.RaidBoss;

namespace ellania.RaidBoss {
    /// <summary>
    /// パーティ待機class.
    /// </summary>
    [ActionCategory("RaidBoss/Party")]
    public class RaidPartyIdleState : FsmStateAction {
        private RaidBossMain raid_boss_;

        private PartyButtonGroup    party_button_group_;

        public override void OnEnter() {
            raid_boss_              = Singleton<RaidBossMain>.instance;

            raid_boss_.setEnableWindowHitMask(false);

            party_button_group_                     = raid_boss_.party.party_button_group;
            // -1 means nothing is pressed. In OnUpdate, any value of 0 or more becomes
            // main_party_index and raises Make.
            party_button_group_.push_party_button   = -1;

            raid_boss_.back_button.OnClick          += _pushBackButton;
            raid_boss_.android_back_key.back        += _pushBackButton;

            raid_boss_.party.setButtonEvent(true, false);
        }

        public override void OnUpdate() {
            if( 0 <= party_button_group_.push_party_button ) {

                raid_boss_.party.main_party_index   = party_button_group_.push_party_button;

                raid_boss_.playSe("select");

                Fsm.Event("Make");
            }
        }

        public override void OnExit() {
            raid_boss_.android_back_key.back    -= _pushBackButton;
            raid_boss_.back_button.OnClick      -= _pushBackButton;

            raid_boss_.party.setButtonEvent(false, false);
        }

        private void _pushBackButton() {
            raid_boss_.playSe("cancel");

            raid_boss_.party_move.setPoint(0);
            raid_boss_.party_cost_move.setPoint(0);
            raid_boss_.back_button_move.setPoint(0);

            raid_boss_.outTitlePanel();

            Fsm.Event("PartyBack");
        }

    } //  class RaidPartyIdleState : FsmStateAction
}
