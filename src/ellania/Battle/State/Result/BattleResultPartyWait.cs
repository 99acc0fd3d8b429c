/*
 * PlayMaker action for the party panel's touch wait. It resets the panel and runs the tutorial
 * timing check for the rank-up start. It then plays the touch wait and finishes from that
 * animation's callback.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using ellania.Tutorial;

namespace ellania.Battle.State.Result
{
  /// <summary>
  /// バトル終了報酬画面:パーティ過程のタッチ待機アニメーション
  /// </summary>
  [ActionCategory("BattleResultParty")]
  public class BattleResultPartyWait : FsmStateAction
  {
    BattlePartyResult result_party_;

    /// <summary>
    /// 入場
    /// </summary>
    public override void OnEnter()
    {
      this.result_party_ = BattleScene.instance.battle_result.result_party;

      this.result_party_.Reset();

      // チュートリアル：リザルト報酬獲得画面での獲得アイテム獲得開始
      TutorialController.checkTiming(TutorialTiming.BattleResultRankUpStart);

      // The tutorial check runs before the touch wait starts, after the panel has been reset.
      this.result_party_.PlayTouchWait(EndPlayTouchWait);
    }

    /// <summary>
    /// アニメーション終了
    /// </summary>
    void EndPlayTouchWait()
    {
      Finish();
    }
  }
}
