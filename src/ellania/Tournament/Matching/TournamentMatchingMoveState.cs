/*
 * Starts the slide and move animations held by MatchingMain and finishes within the same OnEnter,
 * so the FSM moves on without waiting for either animation.
 */
using UnityEngine;


namespace ellania.Tournament.Matching
{
	[HutongGames.PlayMaker.ActionCategory("Tournament.Matching")]
	public class TournamentMatchingMoveState : HutongGames.PlayMaker.FsmStateAction
	{
		public override void OnEnter ()
		{
			var main = Singleton<MatchingMain>.instance;
			
			main.slide_object.play();
			main.move_anime_controller.start();
			
			Finish();
		}
	}
}
