/*
 * PlayMaker action for the rank panel's slide-in. It fetches result_rank from the scene's battle
 * result, resets it and plays the slide-in.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Battle.State.Result
{
  /// <summary>
  /// バトル終了報酬画面:表示するランク上昇数のスライドインアニメーション
  /// </summary>
  [ActionCategory("BattleResultRank")]
  public class BattleResultRankSlideIn : FsmStateAction
  {
    BattleResultBase result_rank_;

    /// <summary>
    /// 入場
    /// </summary>
    public override void OnEnter()
    {
      this.result_rank_ = BattleScene.instance.battle_result.result_rank;

      this.result_rank_.Reset();

      this.result_rank_.PlaySlideIn(EndPlaySlideIn);
    }

    /// <summary>
    /// アニメーション終了
    /// </summary>
    void EndPlaySlideIn()
    {
      // Only the slide-in's end callback finishes the action, so the next state starts after the
      // animation.
      Finish();
    }
  }
}
