/*
 * PlayMaker action that resets the party panel and plays its party-move animation. The action
 * finishes only from that animation's end callback.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Battle.State.Result
{
  /// <summary>
  /// バトル終了報酬画面:パーティ過程のパーティ画面移動
  /// </summary>
  [ActionCategory("BattleResultParty")]
  public class BattleResultPartyMove : FsmStateAction
  {
    BattlePartyResult result_party_;

    /// <summary>
    /// 入場
    /// </summary>
    public override void OnEnter()
    {
      this.result_party_ = BattleScene.instance.battle_result.result_party;

      this.result_party_.Reset();

      this.result_party_.PlayMoveParty(EndPlayMoveParty);
    }

    /// <summary>
    /// 終了
    /// </summary>
    void EndPlayMoveParty()
    {
      // The state ends only when the party move reports completion through this callback.
      Finish();
    }
  }
}
