/*
 * PlayMaker action for the quest-finish panel's slide-in. It resets the panel set in the state's
 * settings, plays the "quest_clear" sound effect and then plays the slide-in.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Battle.State.Result
{
  /// <summary>
  /// バトル終了新規クエスト解放:スライドインアニメーション
  /// </summary>
  [ActionCategory("BattleResultQuestFinish")]
  public class BattleResultQuestFinishSlideIn : FsmStateAction
  {
    public BattleResultBase result_quest_finish_;

    /// <summary>
    /// 入場
    /// </summary>
    public override void OnEnter()
    {
      this.result_quest_finish_.Reset();

      BattleScene.instance.PlaySe("quest_clear");

      this.result_quest_finish_.PlaySlideIn(EndPlaySlideIn);
    }

    /// <summary>
    /// アニメーション終了
    /// </summary>
    void EndPlaySlideIn()
    {
      // Only the slide-in's end callback finishes the action, so the sound and animation complete
      // before the next state.
      Finish();
    }
  }
}
