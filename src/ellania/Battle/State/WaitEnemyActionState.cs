/*
 * Checks the enemy party every frame and finishes once none of its characters has a script
 * running. OnEnter does nothing, and an empty enemy party finishes on the first update.
 */
using HutongGames.PlayMaker;

namespace ellania.Battle.State
{
    /// <summary>
    /// 戦闘ステート：敵の行動終了待ち
    /// </summary>
    [ActionCategory("BattleMain")]
    public class WaitEnemyActionState : FsmStateAction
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
            bool finish = true;
			
            Character[] characters = BattleScene.instance.enemy_party.characters;           
            for (int i = 0; i < characters.Length; ++i)
            {
                if (characters[i].is_script_running)
                {
                    finish = false;
                    break;
                }
            }
			
            if (finish)
            {
                 Finish();
            }
        }
    }
}
