/*
 * Sends the card list's pending lock and unlock IDs to the server through the inherited request
 * flow, and finishes the state once the request succeeds.
 */
using UnityEngine;
using ellania.State;
using HutongGames.PlayMaker;

namespace ellania.CardList
{
	[ActionCategory("Party")]
	public class CardLockConnection : ConnectionLauncherDesableState {
		public override void OnEnter()
		{
			// ToArray(typeof(long)) needs every element to be a boxed long; an element of another
			// type throws here.
			long[] lock_card = (long[])Singleton<CardListMain>.instance.card_list_holder.lock_list.ToArray(typeof(long));
			long[] unlock_card = (long[])Singleton<CardListMain>.instance.card_list_holder.unlock_list.ToArray(typeof(long));

			// Debug
			foreach(long i in lock_card)
			{
				Debug.Log("lock: instance=" + i);
			}

			foreach(long i in unlock_card)
			{
				Debug.Log("unlock: instance=" + i);
			}
			
			var req = CardLockRequest.Create(lock_card, unlock_card);
			_request(req);
		}
		
		protected override void _requestSuccess(ServerWebResponse in_response)
		{
			this.Finish();
		}
	}
}
