/*
 * Hooks the Android back key to SettingMain's back handler on entry and unhooks it on exit while
 * the list is shown; both steps are skipped during a tutorial.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Setting
{
	[ActionCategory( "Setting" )]
	public class SettingCharacterListWaitState : FsmStateAction
	{
		public override void OnEnter()
		{
			if( ! Tutorial.TutorialController.isTutorial( Tutorial.TutorialController.sequential_id ) ) {
				Singleton<SettingMain>.instance.registAndroidBackKeyEvent();
			}
		}

		public override void OnExit()
		{
			if( Singleton<SettingMain>.instance != null ) {
				if( ! Tutorial.TutorialController.isTutorial( Tutorial.TutorialController.sequential_id ) ) {
					Singleton<SettingMain>.instance.unregistAndroidBackKeyEvent();
				}
			}
		}
	}
}
