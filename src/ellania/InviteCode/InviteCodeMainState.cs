/*
 * Finishes as soon as it is entered, acting as a pass-through node in the FSM.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.InviteCode
{
	[ActionCategory("Menu")]

	public class InviteCodeMainState : FsmStateAction
	{

		public InviteCodeMainState()
		{

		}

		public override void OnEnter()
		{
			Finish();
		}
		
	}
}
