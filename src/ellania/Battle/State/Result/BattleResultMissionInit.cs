/*
 * PlayMaker action that opens the mission step: it activates the mission panel, runs its Init and
 * finishes at once.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Battle.State.Result
{
  /// <summary>
  /// バトル終了報酬画面:ミッション過程初期化処理
  /// </summary>
  [ActionCategory("BattleResultMission")]
  public class BattleResultMissionInit : FsmStateAction
  {
    BattleResultBase result_mission_;

    /// <summary>
    /// 入場
    /// </summary>
    public override void OnEnter()
    {
      this.result_mission_ = BattleScene.instance.battle_result.result_mission;

      // Activated first, so Init runs on an active GameObject.
      this.result_mission_.gameObject.SetActive(true);

      this.result_mission_.Init();

      Finish();
    }
  }
}
