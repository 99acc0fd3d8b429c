/*
 * PlayMaker action for the rank panel's slide-out. It fetches result_rank, resets it and plays the
 * slide-out.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Battle.State.Result
{
  /// <summary>
  /// バトル終了報酬画面:表示するランク上昇数のスライドアウトアニメーション
  /// </summary>
  [ActionCategory("BattleResultRank")]
  public class BattleResultRankSlideOut : FsmStateAction
  {
    BattleResultBase result_rank_;

    /// <summary>
    /// 入場
    /// </summary>
    public override void OnEnter()
    {
      this.result_rank_ = BattleScene.instance.battle_result.result_rank;

      this.result_rank_.Reset();

      this.result_rank_.PlaySlideOut(EndPlaySlideOut);
    }

    /// <summary>
    /// アニメーション終了
    /// </summary>
    void EndPlaySlideOut()
    {
      // Only the slide-out's end callback finishes the action, so the next state starts after the
      // animation.
      Finish();
    }
  }
}
