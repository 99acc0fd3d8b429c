/*
 * Acts as the first matching FSM state: on entry it turns the cover collider on and runs
 * MatchingMain.setup, then finishes on its first update.
 */
using UnityEngine;


namespace ellania.Tournament.Matching
{
	[HutongGames.PlayMaker.ActionCategory("Tournament.Matching")]
	public class TournamentMatchingInitState : HutongGames.PlayMaker.FsmStateAction
	{
		public override void OnEnter ()
		{
			var main = Singleton<MatchingMain>.instance;
			main.cover_collider.SetActive(true);
			main.setup();
		}
		
		public override void OnUpdate ()
		{
			Finish();
		}
	}
}
