/*
 * Tells the listener that the adventure is starting, starts AdventureSystemMain only if it is not
 * already enabled, and finishes at once.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Adventure {
    [ActionCategory("Adventure")]
    public class StartState : AdventureStateBase {
        /**
        * @brief OnEnter.
        */
        public override void OnEnter() {
            base.OnEnter();
            adventure_ctl_.adventure_lisnerer.adventureStart();
            // startAdventure enables the component, so entering this state a second time does not
            // rebuild the running sequence.
            if (!(adventure_ctl_.adventure_system_main.enabled == true)) {
                adventure_ctl_.adventure_system_main.startAdventure();
            }
            Finish();
        }

        public override void OnExit() {
            adventure_ctl_ = null;
        }
    }
}
