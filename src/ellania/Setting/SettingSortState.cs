/*
 * Finishes at once on entry and does no work of its own.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Setting
{
	[ActionCategory( "Setting" )]
	public class SettingSortState : FsmStateAction
	{
		public override void OnEnter()
		{
			Finish();
		}
	}
}
