/*
 * PlayMaker action that opens the party step: it activates the party panel, runs its Init and
 * finishes at once.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Battle.State.Result
{
  /// <summary>
  /// バトル終了報酬画面:パーティ過程初期化処理
  /// </summary>
  [ActionCategory("BattleResultParty")]
  public class BattleResultPartyInit : FsmStateAction
  {
    BattlePartyResult result_party_;

    /// <summary>
    /// 入場
    /// </summary>
    public override void OnEnter()
    {
      this.result_party_ = BattleScene.instance.battle_result.result_party;

      // Activated before Init, so Init runs on an active GameObject.
      this.result_party_.gameObject.SetActive(true);

      this.result_party_.Init();

      Finish();
    }
  }
}
