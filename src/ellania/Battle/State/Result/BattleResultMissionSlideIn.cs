/*
 * PlayMaker action for the mission panel's slide-in. It fetches result_mission from the scene's
 * battle result, resets it and plays the slide-in.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Battle.State.Result
{
  /// <summary>
  /// バトル終了報酬画面:表示するミッションのスライドインアニメーション
  /// </summary>
  [ActionCategory("BattleResultMission")]
  public class BattleResultMissionSlideIn : FsmStateAction
  {
    BattleResultBase result_mission_;

    /// <summary>
    /// 入場
    /// </summary>
    public override void OnEnter()
    {
      this.result_mission_ = BattleScene.instance.battle_result.result_mission;

      this.result_mission_.Reset();

      this.result_mission_.PlaySlideIn(EndPlaySlideIn);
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
