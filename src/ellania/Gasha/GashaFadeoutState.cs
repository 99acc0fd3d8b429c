/*
 * Starts a fade-out on entry and finishes on the first update where the fade is no longer running.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Gasha
{
	[ActionCategory("Gasha")]
	public class GashaFadeoutState:FsmStateAction
	{
		public override void OnEnter()
		{
			//フェード開始
			GameSystem.instance.fade.Fadeout();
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
