/*
 * Empty Gasha state action. OnEnter does nothing and never calls Finish.
 */
using UnityEngine;

namespace ellania.Gasha
{
	[HutongGames.PlayMaker.ActionCategory("Gasha")]
	public class SubGashaPopupState : HutongGames.PlayMaker.FsmStateAction
	{
		public override void OnEnter()
		{
		}
	}
}
