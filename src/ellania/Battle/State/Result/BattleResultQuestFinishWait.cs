/*
 * PlayMaker action that resets the quest-finish panel from the state's public field and plays its
 * quest result popup.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Battle.State.Result
{
  /// <summary>
  /// バトル終了報酬画面:表示する新規クエスト解放のタッチ待機アニメーション
  /// </summary>
  [ActionCategory("BattleResultQuestFinish")]
  public class BattleResultQuestFinishWait : FsmStateAction
  {
    public BattleQuestFinishResult result_quest_finish_;

    /// <summary>
    /// 入場
    /// </summary>
    public override void OnEnter()
    {
      this.result_quest_finish_.Reset();

      this.result_quest_finish_.playQuestResultPopup(EndPlayWait);
    }

    /// <summary>
    /// アニメーション終了
    /// </summary>
    void EndPlayWait()
    {
      // The popup's end callback is the only way this action finishes.
      Finish();
    }
  }
}
