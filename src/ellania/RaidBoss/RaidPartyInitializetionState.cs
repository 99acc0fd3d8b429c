/*
 * Moves the back button to point 1 and then checks the scene parameter. Only a RaidRestorationData
 * whose type_ is kParty clears the parameter and raises Restoration. Anything else, including
 * null, finishes the state.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.RaidBoss {
    /// <summary>
    /// パーティ初期化
    /// </summary>
    [ActionCategory("RaidBoss/Party")]
    public class RaidPartyInitializetionState : FsmStateAction {
        public override void OnEnter() {
            Singleton<RaidBossMain>.instance.back_button_move.setPoint(1);

            object parameter  = GameSystem.scene_manager.getParameter();

            if( !_isRestoration(parameter) ) {
                Finish();
                return;
            }

            GameSystem.scene_manager.setParamater(null);

            Fsm.Event("Restoration");
        }

        /// <summary>
        /// Checks null first, then the exact runtime type, so a derived type is rejected. It then
        /// checks type_, and the cast runs only after the type test has passed.
        /// </summary>
        private bool _isRestoration(object in_scene_param) {
            if( in_scene_param == null ) {
                return false;
            }

            if( in_scene_param.GetType() != typeof(RaidRestorationData) ) {
                return false;
            }

            RaidRestorationData restoration_data    = ( RaidRestorationData )in_scene_param;

            if( restoration_data.type_ != RaidRestorationData.RestorationType.kParty ) {
                return false;
            }

            return true;
        }


    } // class RaidPartyInitializetionState

}
