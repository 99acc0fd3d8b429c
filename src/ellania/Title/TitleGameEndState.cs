/*
 * Quits the application as soon as the state is entered.
 */
using UnityEngine;

namespace ellania.Title
{
	[HutongGames.PlayMaker.ActionCategory("Title")]
	public class TitleGameEndState : HutongGames.PlayMaker.FsmStateAction
	{
		public override void OnEnter()
		{
			Application.Quit();
		}
	}
}
