/*
 * PlayMaker action that resets the mission panel and plays its newcomer animation through
 * playNewComer. The action finishes from that animation's callback.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Battle.State.Result
{
  /// <summary>
  /// バトル終了報酬画面:表示するミッションのNNニューコミアニメーション
  /// </summary>
  [ActionCategory("BattleResultMission")]
  public class BattleResultMissionNewComer : FsmStateAction
  {
    BattleMissionResult mission_result_;

    /// <summary>
    /// 入場
    /// </summary>
    public override void OnEnter()
    {
      this.mission_result_ = BattleScene.instance.battle_result.result_mission;

      this.mission_result_.Reset();

      this.mission_result_.playNewComer(EndPlayTouchWait);
    }

    /// <summary>
    /// アニメーション終了
    /// </summary>
    void EndPlayTouchWait()
    {
      // Finishing from the callback keeps the state active for the length of the newcomer
      // animation.
      Finish();
    }
  }
}
