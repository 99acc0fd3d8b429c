/*
 * PlayMaker action that closes the rank step: it resets the rank panel, deactivates its GameObject
 * and finishes at once.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Battle.State.Result
{
  /// <summary>
  /// バトル終了報酬画面:ランク変動終了処理
  /// </summary>
  [ActionCategory("BattleResultRank")]
  public class BattleResultRankEnd : FsmStateAction
  {
    BattleResultBase result_rank_;

    /// <summary>
    /// 入場
    /// </summary>
    public override void OnEnter()
    {
      this.result_rank_ = BattleScene.instance.battle_result.result_rank;

      this.result_rank_.Reset();

      // Deactivated after Reset, so the panel is already reset when next shown.
      this.result_rank_.gameObject.SetActive(false);

      Finish();
    }
  }
}
