/*
 * Closes the ring button and queues Top as the next sub-state. The switch happens only when
 * changeNextState is called.
 */
using UnityEngine;

namespace ellania.Gasha
{
	[HutongGames.PlayMaker.ActionCategory("Gasha")]
	public class SubRingBackState : HutongGames.PlayMaker.FsmStateAction
	{
		public override void OnEnter()
		{
			Singleton<GashaMain>.instance.closeRingButton();
			Singleton<GashaMain>.instance.substate_controller.next_state = SubStateController.SubState.Top;
			Finish();
		}
	}
}
