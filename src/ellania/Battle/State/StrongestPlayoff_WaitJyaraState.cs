/*
 * On entry, releases the jyara objects held for healing and spawns a guts recovery object for the
 * turn party. It finishes once no jyara object is active and the guts recovery object is no longer
 * active.
 */
using HutongGames.PlayMaker;

namespace ellania.Battle.State
{
    /// <summary>
    /// 戦闘ステート：戦闘終了待ち
    /// </summary>
    [ActionCategory("BattleMain")]
    public class StrongestPlayoff_WaitJyaraState : FsmStateAction
    {
        /// <summary>
        /// ステート開始時の処理
        /// </summary>
        public override void OnEnter()
        {
            BattleScene scene = BattleScene.instance;
            scene.ReleaseJyaraJyaraObjectFromWaitHealOnly();

            // ガッツ回復を発動
            scene.SpawnGutsRecoverObject(scene.turn_party);
        }

        /// <summary>
        /// 毎フレーム行う処理
        /// </summary>
        public override void OnUpdate()
        {
            BattleScene scene = BattleScene.instance;

            // おじゃまチャンが全員はけたら終了
            if (scene.active_jyara_count <= 0 && !scene.GutsRecoverObjectIsActive())
            {
                Finish();
            }
        }
    }
}
