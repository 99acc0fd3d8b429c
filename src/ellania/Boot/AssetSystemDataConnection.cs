/*
 * PlayMaker action that clears the asset bundle data and starts its download sequence on entering
 * the state. Success finishes the action; failure logs the exception and sends the FSM an "Error"
 * event.
 */
using HutongGames.PlayMaker;
using System;
using UnityEngine;

namespace ellania.Boot
{
	[ActionCategory("Boot")]
	public class AssetSystemDataConnection : FsmStateAction
	{
		public AssetSystemDataConnection()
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
		}

		private void _callbackError( Exception in_exception )
		{
			Debug.Log( "ex:" + in_exception );
			Fsm.Event("Error");
		}
	}
}
