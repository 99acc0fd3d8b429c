/*
 * PlayMaker action for the party panel's slide-in. It fetches result_party from the scene's battle
 * result, resets it and plays the slide-in.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Battle.State.Result
{
  /// <summary>
  /// バトル終了報酬画面:表示するパーティのスライドインアニメーション
  /// </summary>
  [ActionCategory("BattleResultParty")]
  public class BattleResultPartySlideIn : FsmStateAction
  {
    BattlePartyResult result_party_;

    /// <summary>
    /// 入場
    /// </summary>
    public override void OnEnter()
    {
      this.result_party_ = BattleScene.instance.battle_result.result_party;

      this.result_party_.Reset();

      this.result_party_.PlaySlideIn(EndPlaySlideIn);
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
