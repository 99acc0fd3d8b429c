/*
 * PlayMaker action that resets the mission panel and plays the mission result through
 * playMissionResult. The action finishes only when the panel calls back.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Battle.State.Result
{
  /// <summary>
  /// バトル終了報酬画面:表示するミッションのタッチ待機アニメーション
  /// </summary>
  [ActionCategory("BattleResultMission")]
  public class BattleResultMissionWait : FsmStateAction
  {
    BattleMissionResult mission_result_;

    /// <summary>
    /// 入場
    /// </summary>
    public override void OnEnter()
    {
      this.mission_result_ = BattleScene.instance.battle_result.result_mission;

      this.mission_result_.Reset();

      this.mission_result_.playMissionResult(EndPlayTouchWait);
    }

    /// <summary>
    /// アニメーション終了
    /// </summary>
    void EndPlayTouchWait()
    {
      // Finishing from this callback keeps the state machine here until the mission result display
      // ends.
      Finish();
    }
  }
}
