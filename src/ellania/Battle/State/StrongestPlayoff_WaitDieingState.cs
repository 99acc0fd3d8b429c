/*
 * Each frame, waits until no character of the turn party's opponent is still dieing, then
 * finishes. An empty opponent party finishes on the first update.
 */
using HutongGames.PlayMaker;

namespace ellania.Battle.State
{
    /// <summary>
    /// 戦闘ステート：死亡待ち
    /// </summary>
    [ActionCategory("BattleMain")]
    public class StrongestPlayoff_WaitDieingState : FsmStateAction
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
			
            // The opponent is looked up through turn_party every frame.
            Party opponent_party = scene.turn_party.opponent_party;
            Character[] characters = opponent_party.characters;
            for (int i = 0; i < characters.Length; ++i)
            {
                if (characters[i].is_dieing)
                {
                    return;
                }
            }

            // 終了
            Finish();
        }
    }
}
