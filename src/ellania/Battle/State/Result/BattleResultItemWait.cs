/*
 * PlayMaker action that resets the reward item panel and plays its touch-wait animation.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Battle.State.Result
{
  /// <summary>
  /// バトル終了報酬画面:表示する報酬アイテムのタッチ待機アニメーション
  /// </summary>
  [ActionCategory("BattleResultItem")]
  public class BattleResultItemWait : FsmStateAction
  {
    BattleResultBase result_item_;

    /// <summary>
    /// 入場
    /// </summary>
    public override void OnEnter()
    {
      this.result_item_ = BattleScene.instance.battle_result.result_item;

      this.result_item_.Reset();

      this.result_item_.PlayTouchWait(EndPlayTouchWait);
    }

    /// <summary>
    /// アニメーション終了
    /// </summary>
    void EndPlayTouchWait()
    {
      // Called by the panel when the touch wait ends; only then does the state machine leave this
      // state.
      Finish();
    }
  }
}
