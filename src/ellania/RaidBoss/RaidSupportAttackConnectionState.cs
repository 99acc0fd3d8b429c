/*
 * Sends the friend support attack reply request on entry. Success and failure are both passed
 * straight to ConnectionBaseState.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using ellania.State;

namespace ellania.RaidBoss
{
	[ActionCategory("RaidBoss")]
	public class RaidSupportAttackConnectionState: ConnectionBaseState
	{
		public override void OnEnter()
		{
			_request( RaidFriendSupportAttackReplyRequest.Create());
		}
		protected override void _requestSuccess(ServerWebResponse in_response)
		{
			base._requestSuccess(in_response);
		}

		protected override void _requestFailure(ServerWebResponse in_response)
		{
			base._requestFailure(in_response);
		}
	}
}
