/*
 * Asks the server for the list of helpers and, when there are any, rebuilds the relief friend list
 * on screen. OnEnter marks the restoration data as a relief restoration and sends a
 * UserHelpRequest with HELP_TYPE. On success, an empty helper list sends "NoRelief". Otherwise the
 * list is sorted, stored, drawn and slid in before the base success handling runs.
 */
using System.Collections.Generic;
using HutongGames.Utility;
using HutongGames.PlayMaker;
using ellania.State;

namespace ellania.RaidBoss
{
	[ActionCategory("RaidBoss/Relief")]
	public class RaidReliefConnection : ConnectionBaseState
	{
		private RaidBossMain raid_boss_ = null;

		private const int HELP_TYPE = 1;

		public RaidReliefConnection()
		{}

		public override void OnEnter()
		{
			raid_boss_ = Singleton<RaidBossMain>.instance;
			raid_boss_.inTitlePanel("raid_title_top");
			raid_boss_.raid_restoration_data.type_ = RaidRestorationData.RestorationType.kRelief;
			_request(UserHelpRequest.Create(0, HELP_TYPE));
		}

		protected override void _requestSuccess(ServerWebResponse in_response)
		{
			UserHelpResponse response = in_response as UserHelpResponse;
			if ( response == null ) UnityEngine.Debug.LogError("***** UserHelpResponse is null *****");

			// 救援要請者がいない場合は戻る
			if ( response.helper_list.Length == 0 )
			{
				Fsm.Event("NoRelief");
				return;
			}

			// Clears the previous relief list before the new one is stored.
			raid_boss_.deleteReliefList();

			List<FriendData> list = new List<FriendData>(response.helper_list);
			// Sorts ascending by last_time, so times 30, 10, 20 become 10, 20, 30.
			list.Sort((FriendData x, FriendData y) => {
				if ( x.last_time == y.last_time ) return 0;
				return (x.last_time > y.last_time) ? 1 : -1;
			});

			raid_boss_.setReliefList(list);
			raid_boss_.createReliefList(raid_boss_.getReliefList());
			raid_boss_.friend_list.setFrameColliderEnable(false);
			raid_boss_.friend_list_move.setPoint(1);

			// Runs last, so the base class acts only after the new list is in place.
			base._requestSuccess(in_response);
		}

		protected override void _requestFailure(ServerWebResponse in_response)
		{
			base._requestFailure(in_response);
		}
	}
}
