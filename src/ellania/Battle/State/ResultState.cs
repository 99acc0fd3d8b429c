/*
 * Shows the battle result screen and finishes when that screen reports its end. When game data
 * marks a PvP battle, it finishes at once because there is no result screen. The end handler is
 * attached before the screen is activated and detached before finishing.
 */
using HutongGames.PlayMaker;

namespace ellania.Battle.State
{
    /// <summary>
    /// 戦闘ステート：結果表示
    /// </summary>
    [ActionCategory("BattleMain")]
    public class ResultState : FsmStateAction
    {
        /// <summary>
        /// ステート開始時の処理
        /// </summary>
        public override void OnEnter()
        {
            // リザルト無し（PvPバトルで使用）
            if (GameSystem.instance.game_data.pvp_battle_flag_)
            {
                // 即終了
                Finish();
            }
            else
            {
                BattleScene scene = BattleScene.instance;
				
                scene.battle_result.on_end += OnResultEnd;
                scene.battle_result.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// リザルト画面終了時の処理
        /// </summary>
        void OnResultEnd()
        {
            BattleScene scene = BattleScene.instance;
				
            scene.battle_result.on_end -= OnResultEnd;

            Finish();
        }
    }
}
