/*
 * PlayMaker action that resets the party panel and plays the character experience count-up. The
 * state stays active until the panel's callback finishes it.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Battle.State.Result
{
  /// <summary>
  /// バトル終了報酬画面:パーティ過程のキャラクター経験値のカウントアップ演出
  /// </summary>
  [ActionCategory("BattleResultParty")]
  public class BattleResultPartyCharaCount : FsmStateAction
  {
    BattlePartyResult result_party_;

    /// <summary>
    /// 入場
    /// </summary>
    public override void OnEnter()
    {
      this.result_party_ = BattleScene.instance.battle_result.result_party;

      this.result_party_.Reset();

      this.result_party_.PlayCharaCountUp(EndCountUp);
    }

    /// <summary>
    /// 終了
    /// </summary>
    void EndCountUp()
    {
      // The state ends only when the panel reports that the count-up has ended.
      Finish();
    }
  }
}
