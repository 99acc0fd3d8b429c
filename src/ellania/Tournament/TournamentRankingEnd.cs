/*
 * Final ranking FSM state: entering it requests the Tournament scene with no parameter and never
 * calls Finish.
 */
using UnityEngine;

namespace ellania.Tournament
{
	[HutongGames.PlayMaker.ActionCategory("Tournament")]
	public class TournamentRankingEnd : HutongGames.PlayMaker.FsmStateAction
	{
		#region メインロジック

		public override void OnEnter()
		{
			GameSystem.scene_manager.setScene("Tournament", null);
		}
		#endregion
	}
}
