/*
 * On entering the state, this action clears the asset bundle data and restarts its sequence.
 * Success finishes the action and switches to the Introduction scene. Failure logs the exception
 * and sends the FSM an "Error" event.
 */
using HutongGames.PlayMaker;
using System;
using UnityEngine;

namespace ellania.Boot
{
	[ActionCategory("Boot")]
	public class BootConnectState : FsmStateAction
	{
		public BootConnectState()
		{
		}

		public override void OnEnter()
		{
			_download();
		}

		private void _download()
		{
			global::AssetBundleData.Instance.Clear();
			global::AssetBundleData.Instance.StartSequence( _callbackComplete, _callbackError );
		}

		private void _callbackComplete()
		{
			Finish();
			GameSystem.scene_manager.setScene("Introduction", null);
		}

		private void _callbackError( Exception in_exception )
		{
			Debug.Log( "ep:" + in_exception );
			Fsm.Event("Error");
		}
	}
}
