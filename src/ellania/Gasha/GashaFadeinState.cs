/*
 * Starts a fade-in on entry and finishes on the first update where the fade is no longer running.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Gasha
{
	[ActionCategory("Gasha")]
	public class GashaFadeinState:FsmStateAction
	{
		public override void OnEnter()
		{
			//フェード開始
			GameSystem.instance.fade.Fadein();
		}

		public override void OnUpdate()
		{
			if(GameSystem.instance.fade.is_fadeing == false)
			{
				Finish();
			}
		}
	}
}
