/*
 * FSM action that blocks input with the cover collider, runs ResultMain.setup on entry, then
 * finishes on its first update.
 */
using HutongGames.PlayMaker;

namespace ellania.Tournament.Result
{
	[ActionCategory("Tournament.Result")]
	public class TournamentResultInitState : FsmStateAction
	{
		public override void OnEnter()
		{
			Singleton<ResultMain>.instance.cover_collider.SetActive( true );
			
			Singleton<ResultMain>.instance.setup();
		}
		
		public override void OnUpdate()
		{
			Finish();
		}
	}
}
