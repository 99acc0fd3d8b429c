/*
 * Checks the turn party every frame and finishes once none of its characters has a script running.
 * OnEnter does nothing, and an empty party finishes on the first update.
 */
using HutongGames.PlayMaker;

namespace ellania.Battle.State
{
    /// <summary>
    /// 戦闘ステート：行動待ち
    /// </summary>
    [ActionCategory("BattleMain")]
    public class StrongestPlayoff_WaitActionState : FsmStateAction
    {
        /// <summary>
        /// ステート開始時の処理
        /// </summary>
        public override void OnEnter()
        {
        }

        /// <summary>
        /// 毎フレーム行う処理
        /// </summary>
        public override void OnUpdate()
        {
            BattleScene scene = BattleScene.instance;
            Party turn_party = scene.turn_party;

            // まだ行動中がいるか
            Character[] characters = turn_party.characters;
            for (int i = 0; i < characters.Length; ++i)
            {
                if (characters[i].is_script_running)
                {
                    // Any running script keeps the state for at least one more frame.
                    return;
                }
            }

            // 終了
            Finish();
        }
    }
}
