/*
 * Finishes as soon as it is entered, so it adds no delay to the flow.
 */
using UnityEngine;

namespace ellania.PvP
{
	[HutongGames.PlayMaker.ActionCategory( "PvP" )]
	public class ResultAchievementState : HutongGames.PlayMaker.FsmStateAction
	{
		public override void OnEnter()
		{
			this.Finish();
		}
	}
}
