/*
 * Finishes as soon as it is entered, so this state only passes control straight on to its FINISHED
 * transition.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace ellania.Battle.State.Result
{
    [ActionCategory("BattleResultFollow")]
    public class BattleResultFollowNotOver : FsmStateAction
    {
        // =======================================================================
        // Public関数
        // =======================================================================
        public override void OnEnter()
        {
            Finish();
            return;
        }
    }
}
