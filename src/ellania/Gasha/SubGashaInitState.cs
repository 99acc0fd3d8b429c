/*
 * On entry, opens GashaMain's top tab bar and finishes at once.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Gasha
{
	[ActionCategory("Gasha")]
	public class SubGashaInitState:FsmStateAction
	{
		public override void OnEnter()
		{
			//トップメニューを開く
			Singleton<GashaMain>.instance.openTopButton();
			Finish();
		}
	}
}
