/*
 * PlayMaker action that opens the quest-finish panel: it activates the panel's GameObject, runs
 * Init, builds the quest title and finishes in the same frame.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using ellania;

namespace ellania.Battle.Result.State
{
  /// <summary>
  /// バトル終了新規クエスト解放画面:初期化処理
  /// </summary>
  [ActionCategory("BattleResultQuestFinish")]
  public class BattleResultQuestFinishInit : FsmStateAction
  {
    /// <summary>
    /// Public, so the value comes from the state's settings and not from BattleScene.
    /// </summary>
    public BattleQuestFinishResult result_quest_finish_;

    /// <summary>
    /// 入場
    /// </summary>
    public override void OnEnter()
    {
      this.result_quest_finish_.gameObject.SetActive(true);

      this.result_quest_finish_.Init();

      //クエスト名作成
      this.result_quest_finish_.setQuestTitle();

      Finish();
    }
  }
}
