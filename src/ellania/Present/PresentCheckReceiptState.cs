/*
 * Raises Empty when select_list has zero entries. Any other count finishes the state without a
 * transition.
 */
using UnityEngine;

namespace ellania.Present
{
[HutongGames.PlayMaker.ActionCategory ("Present")]
public class PresentCheckReceiptState : HutongGames.PlayMaker.FsmStateAction {
	public override void OnEnter ()
	{
		int l_receipt_num = Singleton<ellania.Present.PresentMain>.instance.select_list.Count;
		if (l_receipt_num == 0) {
			// 受け取れるプレゼントがありません
			Fsm.Event ("Empty");
		} else {
			Finish();
		}
	}
}
}
