/*
 * Starts GashaMain's slide animation on entry and finishes without waiting for it to end.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Gasha
{
	[ActionCategory("Gasha")]
	public class GashaStartState:FsmStateAction
	{
		public override void OnEnter()
		{
			//スライドアニメ開始
			Singleton<GashaMain>.instance.startSlideAnim();
			Finish();
		}
	}
}
