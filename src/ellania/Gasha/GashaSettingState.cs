/*
 * On entry, asks the sub-state controller to change to its next state, then finishes.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Gasha
{
	[ActionCategory("Gasha")]
	public class GashaSettingState:FsmStateAction
	{
		public override void OnEnter()
		{
			//各表示項目の設定
			Singleton<GashaMain>.instance.substate_controller.changeNextState();
			Finish();
		}
	}
}
