/*
 * Saves the list's scroll position, then stops the current sub-FSM; Finish is never called.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Gasha
{
	[ActionCategory("Gasha")]
	public class SubGashaEndState:FsmStateAction
	{
		public override void OnEnter()
		{
			//前回のポジションを記録
			Singleton<GashaMain>.instance.gasha_list.savePosition();

			//終了開始
			Singleton<GashaMain>.instance.substate_controller.current_fsm.Fsm.Stop();
		}
	}
}
