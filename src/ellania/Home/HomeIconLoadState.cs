/*
 * Starts the icon download on entry and finishes once icon data is non-null; a download error
 * fires the Error event instead.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Home
{
	[ActionCategory("Home")]
	public class HomeIconLoadState : FsmStateAction
	{
		public HomeIconLoadState() {}

		public override void OnEnter()
		{
			GameSystem.instance.icon_manager.download( _error );
		}

		public override void OnUpdate()
		{
			if( GameSystem.instance.icon_manager.icon_data != null )
			{
				Finish();
			}
		}

		public void _error()
		{
			Fsm.Event( "Error" );
		}
	}
}
