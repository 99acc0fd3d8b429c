/*
 * Slides the party view to point 1, shows the armory title panel and marks the main party as
 * current in the button group. The state finishes once the party movement reports it has ended.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using ellania.Setting;
using ellania.RaidBoss;

namespace ellania.RaidBoss {
    /// <summary>
    /// パーティ編成入る処理class.
    /// </summary>
    [ActionCategory("RaidBoss/Party")]
    public class RaidPartyInState : FsmStateAction {
        RaidBossMain    raid_boss_;

        public override void OnEnter() {
            raid_boss_          = Singleton<RaidBossMain>.instance;

            raid_boss_.party_move.setPoint(1);

            raid_boss_.inTitlePanel("map_armory_title");

            PartyButtonGroup    party_button_group  = raid_boss_.party.party_button_group;

            party_button_group.setCurrentParty(raid_boss_.party.main_party_index);
        }

        public override void OnUpdate() {
            if( raid_boss_.party_move.isEnd() ) {
                Finish();
            }
        }

    } // class RaidPartyInState

}
