/*
 * Starts the info slide and the move animation, then finishes at once without waiting for either
 * of them to end.
 */
using HutongGames.PlayMaker;

namespace ellania.Tournament.Result
{
	[ActionCategory("Tournament.Result")]
	public class TournamentResultMoveState : FsmStateAction
	{
		public override void OnEnter()
		{
			Singleton<ResultMain>.instance.slide_object.play();
			Singleton<ResultMain>.instance.move_anime_controller.start();
			
			Finish();
		}
	}
}
