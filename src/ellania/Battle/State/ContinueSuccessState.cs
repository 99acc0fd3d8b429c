/*
 * Restores the player party, spawns battle piece energy through the party's
 * SpawnBattlePieceEnergyByAppli, and finishes in the same frame.
 */
using HutongGames.PlayMaker;

namespace ellania.Battle.State
{
    /// <summary>
    /// [PlayMaker] コンティニュー成功状態
    /// </summary>
    [ActionCategory( "BattleMain" )]
    public class ContinueSuccessState : FsmStateAction
    {
        /// <summary>
        /// [PlayMaker] ステート開始時に実行
        /// </summary>
        public override void OnEnter()
        {
            BattleScene scene = BattleScene.instance;

            scene.player_party.Restore();
            scene.player_party.SpawnBattlePieceEnergyByAppli();

            Finish();
        }
    }
}
