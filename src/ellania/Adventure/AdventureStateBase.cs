/*
 * Base PlayMaker action for adventure states. It looks up the AdventureController on the FSM's
 * owner when the state is entered and drops it when the state is exited.
 */
using UnityEngine;

namespace ellania.Adventure
{
	[HutongGames.PlayMaker.ActionCategory("Adventure")]
	public class AdventureStateBase : HutongGames.PlayMaker.FsmStateAction
	{
		protected AdventureController adventure_ctl_ = null;

		public override void OnEnter()
		{
			// Subclasses can use adventure_ctl_ only between entering and leaving the state.
			adventure_ctl_ = Owner.GetComponent<AdventureController>();
		}

		public override void OnExit()
		{
			adventure_ctl_ = null;
		}
	} // AdventureStateBase

} // ellania.Adventure
