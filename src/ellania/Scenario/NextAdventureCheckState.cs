/*
 * Runs after a drama: if ScenarioMain's drama queue still holds entries it fires "next_drama".
 * Otherwise it stops the music, reactivates the scenario menu object, reinitializes the portal
 * manager and finishes.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Scenario
{
	// 次ドラマがあるかないかの処理。ない場合は終了。
	[ActionCategory("Menu/Scenario")]
	public class NextAdventureCheckState : FsmStateAction
	{
		public override void OnEnter ()
		{
			ScenarioMain l_scenario = Singleton<ScenarioMain>.instance;
			
			// ドラマ再生決め
			if ( l_scenario.drama_data_queue.Count > 0 )
			{
				Fsm.Event ( "next_drama" );	
			}
			else
			{
				GameSystem.instance.audio_system.StopBgm();

				l_scenario.gameObject.SetActive(true);
				GameSystem.portal_manager.Init();

				Finish();
			}
		}
	}
}
