/*
 * PlayMaker action that resets the party panel and runs its mission-clear check. The action
 * finishes only when the panel calls back.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Battle.State.Result
{
  /// <summary>
  /// バトル終了報酬画面:パーティ過程のミッションクリアチェック
  /// </summary>
  [ActionCategory("BattleResultParty")]
  public class BattleResultMissionCheck : FsmStateAction
  {
    BattlePartyResult result_party_;

    /// <summary>
    /// 入場
    /// </summary>
    public override void OnEnter()
    {
      this.result_party_ = BattleScene.instance.battle_result.result_party;

      this.result_party_.Reset();

      this.result_party_.PlayCheckMissionClear(EndCountUp);
    }

    /// <summary>
    /// ミッションチェック終了
    /// </summary>
    void EndCountUp()
    {
      // Named EndCountUp, but it is the callback passed to PlayCheckMissionClear, so the state
      // leaves when the check ends.
      Finish();
    }
  }
}
