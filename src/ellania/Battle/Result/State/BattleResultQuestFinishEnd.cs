using UnityEngine;
using HutongGames.PlayMaker;
using ellania;

namespace ellania.Battle.Result.State
{
  /// <summary>
  /// バトル終了新規クエスト解放画面:終了処理
  /// </summary>
  [ActionCategory("BattleResultQuestFinish")]
  public class BattleResultQuestFinishEnd : FsmStateAction
  {
    public BattleResultBase result_quest_finish_;

    /// <summary>
    /// 入場
    /// </summary>
    public override void OnEnter()
    {
      // The quest panel is the state's parameter, which the graph sets.
      this.result_quest_finish_.Reset();

      // Deactivating hides the quest panel after Reset.
      this.result_quest_finish_.gameObject.SetActive(false);

      Finish();
    }
  }
}
