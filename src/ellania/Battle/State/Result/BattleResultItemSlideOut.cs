/*
 * PlayMaker action for the reward item panel's slide-out. It fetches result_item, resets it and
 * plays the slide-out.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Battle.State.Result
{
  /// <summary>
  /// バトル終了報酬画面:表示する報酬アイテムスライドアウトアニメーション
  /// </summary>
  [ActionCategory("BattleResultItem")]
  public class BattleResultItemSlideOut : FsmStateAction
  {
    BattleResultBase result_item_;

    /// <summary>
    /// 入場
    /// </summary>
    public override void OnEnter()
    {
      this.result_item_ = BattleScene.instance.battle_result.result_item;

      this.result_item_.Reset();

      this.result_item_.PlaySlideOut(EndPlaySlideOut);
    }

    /// <summary>
    /// アニメーション終了
    /// </summary>
    void EndPlaySlideOut()
    {
      // Finishing only here holds the state machine in this state until the slide-out callback
      // fires.
      Finish();
    }
  }
}
