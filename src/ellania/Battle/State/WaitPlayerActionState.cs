/*
 * A PlayMaker state that polls the player party every frame and finishes once no character reports
 * a running script; an empty party finishes on the first update.
 */
using UnityEngine;

namespace ellania.Battle.State
{
    // プレイヤーの行動対象キャラクターの行動完了待ち.
    [HutongGames.PlayMaker.ActionCategory("BattleMain")]
    public class WaitPlayerActionState : HutongGames.PlayMaker.FsmStateAction
    {
        public override void OnEnter()
        {
        }

        public override void OnUpdate()
        {
            // キャラクタースクリプト実行中？.
            bool is_script_ruuning = true;
            Character[] characters = BattleScene.instance.player_party.characters;
            for (int i = 0; i < characters.Length; ++i)
            {
                // The flag starts true and drops to false at the first running character, so true
                // means every character is done.
                if (characters[i].is_script_running)
                {
                    is_script_ruuning = false;
                    break;
                }
            }
            // 実行完了.
            if (is_script_ruuning)
            {
                // 次の状態へ遷移.
                Finish();
            }
        }

    }
}
