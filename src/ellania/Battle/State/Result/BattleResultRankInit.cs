/*
 * PlayMaker action that opens the rank step: it activates the rank panel, runs its Init and
 * finishes at once.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Battle.State.Result
{
  /// <summary>
  /// バトル終了報酬画面:ランク変動初期化処理
  /// </summary>
  [ActionCategory("BattleResultRank")]
  public class BattleResultRankInit : FsmStateAction
  {
    BattleResultBase result_rank_;

    /// <summary>
    /// 入場
    /// </summary>
    public override void OnEnter()
    {
      this.result_rank_ = BattleScene.instance.battle_result.result_rank;

      // Activated before Init, so Init runs on an active GameObject.
      this.result_rank_.gameObject.SetActive(true);

      this.result_rank_.Init();

      Finish();
    }
  }
}
