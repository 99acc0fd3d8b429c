/*
 * PlayMaker action that resets the mission panel and starts its clear-animation check through
 * checkMissionClearAnimEnd. The state stays active until that check calls back.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Battle.State.Result
{
  /// <summary>
  /// バトル終了報酬画面:クリアミッションのタッチ待機アニメーション
  /// </summary>
  [ActionCategory("BattleResultMission")]
  public class BattleResultMissionClearAnimWait : FsmStateAction
  {
    BattleMissionResult mission_result_;

    /// <summary>
    /// 入場
    /// </summary>
    public override void OnEnter()
    {
      this.mission_result_ = BattleScene.instance.battle_result.result_mission;

      this.mission_result_.Reset();

      this.mission_result_.checkMissionClearAnimEnd(EndPlayTouchWait);
    }

    /// <summary>
    /// アニメーション終了
    /// </summary>
    void EndPlayTouchWait()
    {
      // The only place this action finishes, so a missing callback would leave the state machine
      // waiting here.
      Finish();
    }
  }
}
