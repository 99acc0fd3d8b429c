/*
 * Finishes for players with a positive TutorialID; anyone else, including when the key is missing
 * and reads as 0, gets "NewUser".
 */
using UnityEngine;

namespace ellania.Title
{
	[HutongGames.PlayMaker.ActionCategory("Title")]
	public class TitleIsNewUserState : HutongGames.PlayMaker.FsmStateAction
	{
		public override void OnEnter()
		{
			if (PlayerPrefs.GetInt("TutorialID") > 0)
			{
				Finish();
				return;
			}

			Fsm.Event("NewUser");
		}
	}
}
