/*
 * PlayMaker action that resets the party panel and plays the user experience count-up. The action
 * stays active until the panel calls back.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Battle.State.Result
{
  /// <summary>
  /// バトル終了報酬画面:パーティ過程のユーザー経験値のカウントアップ演出
  /// </summary>
  [ActionCategory("BattleResultParty")]
  public class BattleResultPartyUserCount : FsmStateAction
  {
    BattlePartyResult result_party_;

    /// <summary>
    /// 入場
    /// </summary>
    public override void OnEnter()
    {
      this.result_party_ = BattleScene.instance.battle_result.result_party;

      this.result_party_.Reset();

      this.result_party_.PlayUserExCountUp(EndCountUp);
    }

    /// <summary>
    /// 終了
    /// </summary>
    void EndCountUp()
    {
      // Finishing here holds the state machine until the user experience count-up ends.
      Finish();
    }
  }
}
