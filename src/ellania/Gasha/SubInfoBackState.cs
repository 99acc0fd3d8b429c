/*
 * Queues a return to the previous sub-state by copying prev_state into next_state, then finishes
 * right away.
 */
using UnityEngine;

namespace ellania.Gasha
{
	[HutongGames.PlayMaker.ActionCategory("Gasha")]
	public class SubInfoBackState : HutongGames.PlayMaker.FsmStateAction
	{
		public override void OnEnter()
		{
			Singleton<GashaMain>.instance.substate_controller.next_state = Singleton<GashaMain>.instance.substate_controller.prev_state;
			Finish();
		}
	}
}
