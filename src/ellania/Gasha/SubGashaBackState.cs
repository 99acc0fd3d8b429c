/*
 * Marks the sub-state flow for exit with Home as the next scene. GashaMainState reads this to
 * finish, and GashaEndState reads it to pick the scene.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Gasha
{
	[ActionCategory("Gasha")]
	public class SubGashaBackState:FsmStateAction
	{
		public override void OnEnter()
		{
			//終了開始
			Singleton<GashaMain>.instance.substate_controller.next_state = SubStateController.SubState.Exit;
			Singleton<GashaMain>.instance.substate_controller.next_scene = "Home";
			Finish();
		}
	}
}
