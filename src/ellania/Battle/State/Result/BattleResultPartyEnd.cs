/*
 * PlayMaker action that closes the party step: it resets the party panel, deactivates its
 * GameObject and finishes in the same frame.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Battle.State.Result
{
  /// <summary>
  /// バトル終了報酬画面:パーティ過程終了処理
  /// </summary>
  [ActionCategory("BattleResultParty")]
  public class BattleResultPartyEnd : FsmStateAction
  {
    BattlePartyResult result_party_;

    /// <summary>
    /// 入場
    /// </summary>
    public override void OnEnter()
    {
      this.result_party_ = BattleScene.instance.battle_result.result_party;

      this.result_party_.Reset();

      // Deactivated after Reset, so the panel is already reset when it is next shown.
      this.result_party_.gameObject.SetActive(false);

      Finish();
    }
  }
}
