/*
 * Connection state that sends no request: OnEnter calls its own success handler with a null
 * response, and that handler only finishes the state.
 */
using UnityEngine;

using ellania.State;

namespace ellania.Tournament
{
	[HutongGames.PlayMaker.ActionCategory("Tournament")]
	public class TournamentGetPrizeListConnection : ConnectionLauncherDesableState
	{
		public override void OnEnter()
		{
			_requestSuccess(null);
		}
		
		protected override void _requestSuccess(ServerWebResponse in_response)
		{
			Finish();
		}
	}
}
