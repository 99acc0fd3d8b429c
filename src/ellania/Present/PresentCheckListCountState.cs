using UnityEngine;

namespace ellania.Present
{
/// <summary>
/// Present check list count state
/// プレゼントのリスト数のチェック
/// </summary>
[HutongGames.PlayMaker.ActionCategory ("Present")]
public class PresentCheckListCountState : HutongGames.PlayMaker.FsmStateAction {
	/// <summary>
	/// レシーブ完了ステート
	/// 
	/// プレゼントの受け取りが完了した直後のステート、
	/// プレゼント受け取り後にリストが空（item_list.Count <= 0）だった場合はEmptyイベント発生、
	/// それ以外は遷移なしでステートを抜ける
	/// </summary>
	public override void OnEnter ()
	{
		//　プレゼントの総数が０の場合
		if (Singleton<ellania.Present.PresentMain>.instance.present_list.item_list.Count <= 0) {
			// プレゼント無しステートへ
			Fsm.Event ("Empty");	// NoHavePresentState
		} else {
			// A non-empty list leaves the state with no event.
			Finish ();
		}
	}
}
} // namespace
