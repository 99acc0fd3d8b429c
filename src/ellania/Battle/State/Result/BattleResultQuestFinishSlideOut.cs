/*
 * PlayMaker action for the quest-finish panel's slide-out. It resets the panel given by the
 * state's public field and plays the slide-out.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Battle.State.Result
{
  /// <summary>
  /// バトル終了新規クエスト解放:スライドアウトアニメーション
  /// </summary>
  [ActionCategory("BattleResultQuestFinish")]
  public class BattleResultQuestFinishSlideOut : FsmStateAction
  {
    public BattleResultBase result_quest_finish_;

    /// <summary>
    /// 入場
    /// </summary>
    public override void OnEnter()
    {
      this.result_quest_finish_.Reset();

      this.result_quest_finish_.PlaySlideOut(EndPlaySlideOut);
    }

    /// <summary>
    /// アニメーション終了
    /// </summary>
    void EndPlaySlideOut()
    {
      // Only the slide-out's end callback finishes the action.
      Finish();
    }
  }
}
