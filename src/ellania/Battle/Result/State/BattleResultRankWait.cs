/*
 * PlayMaker action for the rank panel's touch wait. It takes result_rank from the scene's battle
 * result, resets it and plays the touch wait. The action stays unfinished until that animation's
 * end callback runs.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Battle.Result.State
{
  /// <summary>
  /// バトル終了報酬画面:表示するランク上昇数のタッチ待機アニメーション
  /// </summary>
  [ActionCategory("BattleResultRank")]
  public class BattleResultRankWait : FsmStateAction
  {
    BattleResultBase result_rank_;

    /// <summary>
    /// 入場
    /// </summary>
    public override void OnEnter()
    {
      this.result_rank_ = BattleScene.instance.battle_result.result_rank;

      this.result_rank_.Reset();

      this.result_rank_.PlayTouchWait(EndPlayTouchWait);
    }

    /// <summary>
    /// アニメーション終了
    /// </summary>
    void EndPlayTouchWait()
    {
      Finish();
    }
  }
}
