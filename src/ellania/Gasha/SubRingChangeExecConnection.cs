/*
 * Sends a ring change request for the current item's shopitem id through the base class's
 * _request. On success it stores the returned ring count and saves the Gasha list position before
 * finishing.
 */
using UnityEngine;

namespace ellania.Gasha
{
	[HutongGames.PlayMaker.ActionCategory("Gasha")]
	public class SubRingChangeExecConnection : State.ConnectionLauncherDesableState
	{
		public override void OnEnter()
		{
			_request(RingChangeExecRequest.Create(Singleton<GashaMain>.instance.item_data.shopitem_id));
		}
		
		protected override void _requestSuccess(ServerWebResponse in_response)
		{
			RingChangeExecResponse response = in_response as RingChangeExecResponse;
			Singleton<GashaMain>.instance.setRingNum(response.ring_num);
			// Saves the list position after the ring count update, just before the state finishes.
			Singleton<GashaMain>.instance.gasha_list.savePosition();
			Finish();
		}
	}
}
