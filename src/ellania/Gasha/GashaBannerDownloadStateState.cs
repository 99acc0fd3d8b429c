/*
 * PlayMaker action that does nothing but finish as soon as it is entered.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Gasha
{
	[ActionCategory("Gasha")]
	public class GashaBannerDownloadStateState:FsmStateAction
	{
		public override void OnEnter()
		{
			Finish();
		}
	}
}
