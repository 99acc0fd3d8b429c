/*
 * Gasha top-level state. OnEnter registers the launcher, header and, outside the tutorial,
 * back-key events and enables colliders. OnExit undoes the same steps in matching order.
 */
using UnityEngine;

namespace ellania.Gasha
{
	[HutongGames.PlayMaker.ActionCategory("Gasha")]
	public class SubGashaMainState : HutongGames.PlayMaker.FsmStateAction
	{
		public override void OnEnter()
		{
			Singleton<GashaMain>.instance.registLauncherEvent();
			Singleton<GashaMain>.instance.registHeaderEvent();
			Singleton<GashaMain>.instance.collider_controller.setEnable(true);
			
			if(!Tutorial.TutorialController.isTutorial(Tutorial.TutorialController.sequential_id))
				Singleton<GashaMain>.instance.registAndroidBackKeyEvent();
		}
		
		public override void OnExit()
		{
			// Teardown is skipped when the GashaMain singleton instance is null.
			if(Singleton<GashaMain>.instance != null)
			{
				Singleton<GashaMain>.instance.unregistLauncherEvent();
				Singleton<GashaMain>.instance.unregistHeaderEvent();
				Singleton<GashaMain>.instance.collider_controller.setEnable(false);
				
				if(!Tutorial.TutorialController.isTutorial(Tutorial.TutorialController.sequential_id))
					Singleton<GashaMain>.instance.unregistAndroidBackKeyEvent();
			}
		}
	}
}
