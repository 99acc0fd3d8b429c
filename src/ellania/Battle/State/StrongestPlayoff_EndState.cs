/*
 * Ends a strongest-playoff battle by disabling the boost button. On a loss it shows the lose
 * object, plays the lose jingle and waits five seconds before finishing. On a win the coroutine
 * never yields, so Finish runs during OnEnter.
 */
using System.Collections;
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Battle.State
{
    /// <summary>
    /// 戦闘ステート：終了
    /// </summary>
    [ActionCategory("BattleMain")]
    public class StrongestPlayoff_EndState : FsmStateAction
    {
        /// <summary>
        /// ステート開始時の処理
        /// </summary>
        public override void OnEnter()
        {
            BattleScene scene = BattleScene.instance;
            scene.SetBoostButtonEnabled(false);
            scene.StartCoroutine(StateCoroutine(scene));
        }

        IEnumerator StateCoroutine(BattleScene scene)
        {
            if (scene.win)
            {

            }
            else
            {
                scene.lose_object.gameObject.SetActive(true);
                scene.PlaySe("jingle_lose");
                yield return new WaitForSeconds(5f);
            }

            // 終了
            Finish();
        }
    }
}
