/*
 * Works in stages each frame for defeated enemies. It waits until no enemy is dropping and the
 * scene's drop item coroutine has stopped. It then collects the dropped items once, then waits
 * until no enemy is dieing before finishing.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Battle {
/// <summary>
/// 戦闘ステート：敵討伐待ち
/// </summary>
[ActionCategory("BattleMain")]
public class WaitDieingEnemyState : FsmStateAction
{
    /// <summary>
    /// 変数
    /// </summary>
    bool drop_item_get_;

    /// <summary>
    /// ステート開始時の処理
    /// </summary>
    public override void OnEnter()
    {
        // Reset on each entry so the drop items are collected once per visit.
        drop_item_get_ = false;
    }

    /// <summary>
    /// 毎フレーム行う処理
    /// </summary>
    public override void OnUpdate()
    {
        BattleScene scene = BattleScene.instance;

        // ドロップ待ち
        Character[] characters = scene.enemy_party.characters;
        for (int i = 0; i < characters.Length; ++i)
        {
            if (characters[i].is_droping)
            {
                return;
            }
        }

        // ドロップアイテム演出待ち
        if (scene.IsDropItemCoroutineRunning()) {
            return;
        }

        // ドロップアイテム入手
        if (!drop_item_get_) {
            drop_item_get_ = true;
            scene.DropItemObjectGet();
            // Returns right after collecting, so the dieing check starts on the following frame.
            return;
        }

        // 死亡待ち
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
