/*
 * Turns on the adventure controller's game object, reached through ScenarioMain, as soon as its
 * PlayMaker state is entered.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Scenario
{
	/// <summary>
	/// scenarioとadventureを切り変えるスクリプト。
	/// アドベンチャーメインのEnableで直接呼ぶとアドベンチャー処理が半日では起動しない。
	/// </summary>
	[ActionCategory("Menu/Scenario")]
	public class ScenarioAdventureStartState : FsmStateAction
	{
		public override void OnEnter ()
		{
			Singleton<ScenarioMain>.instance.adventure_main.gameObject.SetActive(true);
		}
	}
}
