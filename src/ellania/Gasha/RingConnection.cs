/*
 * Sends the ring request on entry and, on success, stores the ring response in GashaMain and
 * finishes.
 */
using System.IO;
using UnityEngine;
using HutongGames.PlayMaker;
using ellania.State;

namespace ellania.Gasha
{
	[ActionCategory("Gasha")]
	public class RingConnection:ConnectionLauncherDesableState
	{
		public override void OnEnter ()
		{
			_request(RingRequest.Create());
		}
		
		protected override void _requestSuccess(ServerWebResponse in_response)
		{
			RingResponse response = in_response as RingResponse;
			Singleton<GashaMain>.instance.ring_response = response;
			
			Finish ();
		}
	}
}
