/*
 * After a wave is won, chooses the next battle step. After the last wave it plays the clear effect
 * and jingle unless force_wave_end is set, then sends WIN. Otherwise it sends TIME_LIMIT once the
 * turn limit is reached, or finishes so play moves on. The work runs as a coroutine on the
 * BattleScene instance so it can wait across frames for the effect to end.
 */
using UnityEngine;
using System.Collections;

namespace ellania.Battle.State
{
    // ウェーブ勝利の状態.
    [HutongGames.PlayMaker.ActionCategory("BattleMain")]
    public class WaveWinState : HutongGames.PlayMaker.FsmStateAction
    {
        // 初期化.
        public override void OnEnter()
        {
            BattleScene battle_scene = BattleScene.instance;
            battle_scene.StartCoroutine(StateCoroutine(battle_scene));
        }

        // 状態処理コルーチン.
        private IEnumerator StateCoroutine(BattleScene scene)
        {
            if (scene.IsLastWave())
            {
                if (!scene.force_wave_end)
                {
                    // 画面中央にクリア演出を表示する.
                    EffectObject battle_complate_object = scene.battle_complate_object;
                    battle_complate_object.CacheEffectComponents();
                    battle_complate_object.gameObject.SetActive(true);
                    battle_complate_object.Play();
                    scene.PlaySe("jingle_questclear");
                    // 演出終了を待つ.
                    while (battle_complate_object.is_playing)
                    {
                        yield return null;
                    }
                    battle_complate_object.gameObject.SetActive(false);
                }

                // 勝利.
                Fsm.Event("WIN");
            }
            else
            {
                // 制限ターン数の取得.
                int turn_limit = scene.rule_data.turn_limit_;
                // 制限ターン数経過で戦闘終了.
                if (turn_limit > 0 && scene.player_data.turn_ >= turn_limit)
                {
                    scene.time_up = true;
                    Fsm.Event("TIME_LIMIT");
                }
                else
                {
                    Finish();
                }
            }
        }

    }
}
