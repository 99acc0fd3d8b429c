/*
 * PlayMaker action for the party panel's slide-out. It fetches result_party, resets it and plays
 * the slide-out.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Battle.State.Result
{
  /// <summary>
  /// バトル終了報酬画面:表示するパーティのスライドアウトアニメーション
  /// </summary>
  [ActionCategory("BattleResultParty")]
  public class BattleResultPartySlideOut : FsmStateAction
  {
    BattlePartyResult result_party_;

    /// <summary>
    /// 入場
    /// </summary>
    public override void OnEnter()
    {
      this.result_party_ = BattleScene.instance.battle_result.result_party;

      this.result_party_.Reset();

      this.result_party_.PlaySlideOut(EndPlaySlideOut);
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
