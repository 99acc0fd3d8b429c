/*
 * Sends a relief call to the server for every friend in RaidBossMain's relief list. OnEnter
 * collects each FriendData's user_id into an array for RaidFriendHelpCallRequest, and an empty
 * relief list sends an empty array. Success and failure are handled entirely by the base class.
 */
using System.Collections.Generic;
using HutongGames.PlayMaker;
using ellania.State;

namespace ellania.RaidBoss
{
	[ActionCategory("RaidBoss/Relief")]
	public class RaidReliefCallConnectionState : ConnectionBaseState
	{
		public RaidReliefCallConnectionState()
		{}

		public override void OnEnter()
		{
			RaidBossMain main = Singleton<RaidBossMain>.instance;

			List<int> ids = new List<int>();
			List<FriendData> list = main.getReliefList();
			foreach(FriendData data in list)
			{
				ids.Add(data.user_id);
			}

			_request(RaidFriendHelpCallRequest.Create(ids.ToArray()));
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
