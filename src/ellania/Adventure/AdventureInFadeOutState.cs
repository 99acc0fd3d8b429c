/*
 * Polls another PlayMaker FSM every frame and, once that FSM's active state is named Dummy, sends
 * it ADV_START and finishes this action.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Adventure
{
    //フェードが終わると次のステートに行くためのステート
    [ActionCategory("Adventure")]
    public class AdventureInFadeOutState : FsmStateAction
    {

        /// <summary>
        /// Assigned in the inspector; OnUpdate reads its active state every frame.
        /// </summary>
        public PlayMakerFSM adventure_fsm_;

        /**
        * @brief OnUpdate.
        */
        public override void OnUpdate()
        {
            //ダミー状態になったら次のステートに入る
            if (adventure_fsm_.ActiveStateName == "Dummy")
            {
                adventure_fsm_.SendEvent("ADV_START");
                Finish();
            }
        }
    }
}
