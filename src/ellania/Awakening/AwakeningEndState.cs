/*
 * Asks the awakening screen's main object to change scene when the FSM reaches this end state.
 */
using UnityEngine;

namespace ellania.Awakening
{
	[HutongGames.PlayMaker.ActionCategory("Party/Awakening")]
	public class AwakeningEndState : HutongGames.PlayMaker.FsmStateAction
	{
		public override void OnEnter()
		{

			AwakeningMain awakening_main = Singleton<AwakeningMain>.instance;
			awakening_main.setScene();
		}
	}
}
