/*
 * Finishes at once on entry; endTutorial also finishes it when called from outside.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Setting
{
	[ActionCategory( "Setting" )]
	public class SettingTutorialState : FsmStateAction
	{
		public override void OnEnter()
		{
			Finish();
		}
		
		public void endTutorial()
		{
			Finish();
		}
	}
}
