/*
 * PlayMaker action for the reward item panel's slide-in. It fetches result_item from the scene's
 * battle result, resets it and plays the slide-in.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Battle.State.Result
{
  /// <summary>
  /// バトル終了報酬画面:表示する報酬アイテムのスライドインアニメーション
  /// </summary>
  [ActionCategory("BattleResultItem")]
  public class BattleResultItemSlideIn : FsmStateAction
  {
    BattleResultBase result_item_;

    /// <summary>
    /// 入場
    /// </summary>
    public override void OnEnter()
    {
      this.result_item_ = BattleScene.instance.battle_result.result_item;

      this.result_item_.Reset();

      this.result_item_.PlaySlideIn(EndPlaySlideIn);
    }

    /// <summary>
    /// アニメーション終了
    /// </summary>
    void EndPlaySlideIn()
    {
      // Ending the action from the animation callback keeps the state active until the slide-in is
      // over.
      Finish();
    }
  }
}
