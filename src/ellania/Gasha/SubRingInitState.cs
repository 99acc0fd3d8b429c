/*
 * Opens the ring button on GashaMain and finishes right away.
 */
using UnityEngine;

namespace ellania.Gasha
{
	[HutongGames.PlayMaker.ActionCategory("Gasha")]
	public class SubRingInitState : HutongGames.PlayMaker.FsmStateAction
	{
		public override void OnEnter()
		{
			Singleton<GashaMain>.instance.openRingButton();
			Finish();
		}
	}
}
