/*
 * Sends the chosen raid limit to the server. OnEnter builds a RaidSetStatusRequest from the
 * limit_type and limit_select that earlier limit states stored on RaidBossMain. Both result
 * handlers leave everything to the base class.
 */
using HutongGames.Utility;
using HutongGames.PlayMaker;
using ellania.State;

namespace ellania.RaidBoss
{
	[ActionCategory("RaidBoss/Limit")]
	public class RaidLimitConnectionState : ConnectionLauncherDesableState
	{
		public RaidLimitConnectionState()
		{}

		public override void OnEnter()
		{
			RaidBossMain main = Singleton<RaidBossMain>.instance;
			_request(RaidSetStatusRequest.Create(main.limit_type, main.limit_select));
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
