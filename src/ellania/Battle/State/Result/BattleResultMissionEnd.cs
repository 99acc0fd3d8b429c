/*
 * PlayMaker action that closes the mission step: it resets the mission panel, deactivates its
 * GameObject and finishes in the same frame.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Battle.State.Result
{
  /// <summary>
  /// バトル終了報酬画面:ミッション過程終了処理
  /// </summary>
  [ActionCategory("BattleResultMission")]
  public class BattleResultMissionEnd : FsmStateAction
  {
    BattleResultBase result_mission_;

    /// <summary>
    /// 入場
    /// </summary>
    public override void OnEnter()
    {
      this.result_mission_ = BattleScene.instance.battle_result.result_mission;

      this.result_mission_.Reset();

      // Hiding after Reset leaves the panel reset for the next time it is activated.
      this.result_mission_.gameObject.SetActive(false);

      Finish();
    }
  }
}
