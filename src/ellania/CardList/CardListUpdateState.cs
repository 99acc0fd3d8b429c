/*
 * Branches the FSM: sends "Update" when any cards were marked to lock or unlock, otherwise
 * finishes the state.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.CardList
{
	[ActionCategory("Party")]
	public class CardListUpdateState : FsmStateAction {
		
		public override void OnEnter()
		{
			if( Singleton<CardListMain>.instance.card_list_holder.lock_list.Count > 0 || 
			    Singleton<CardListMain>.instance.card_list_holder.unlock_list.Count > 0 )
			{
				Fsm.Event("Update");
			}
			else
			{
				this.Finish();
			}
		}
	}
}
