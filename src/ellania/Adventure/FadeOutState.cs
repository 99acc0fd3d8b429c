/*
 * Starts a global fade-out on entry and finishes on the first update where no fade is running,
 * holding the FSM until the screen has faded.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Adventure
{
    //前のフェードが終わると次のステートに行くためのステート
    [ActionCategory("Adventure")]
    public class FadeOutState : FsmStateAction
    {
        /**
        * @brief OnEnter.
        */
        public override void OnEnter()
        {
            GameSystem.instance.fade.Fadeout();
        }

        public override void OnUpdate()
        {
            if (GameSystem.instance.fade.is_fadeing == false)
            {
                Finish();
            }
        }
    }
}
