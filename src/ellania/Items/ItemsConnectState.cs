/*
 * A connection state whose success handler only finishes, so the FSM moves on.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using ellania.Portal;

namespace ellania.Items
{
	[ActionCategory("Menu")]
	public class ItemsConnectState : State.ConnectionLauncherDesableState
    {
		public ItemsConnectState()
		{

		}	
		
		public override void OnEnter()
		{
		}
		
		protected override void _requestSuccess( ServerWebResponse in_response )
		{				
			base.Finish();
		}
	}
}
