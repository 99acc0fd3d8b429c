/*
 * On entry, shows the cover collider and asks the scene manager for the next scene and parameter
 * held by the sub-state controller; Finish is never called.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Gasha
{
	[ActionCategory("Gasha")]
	public class GashaEndState:FsmStateAction
	{
		public override void OnEnter()
		{
			Singleton<GashaMain>.instance.cover_collider.SetActive(true);
			GameSystem.scene_manager.setScene(Singleton<GashaMain>.instance.substate_controller.next_scene,Singleton<GashaMain>.instance.substate_controller.next_param);
		}
	}
}
