/*
 * PlayMaker action that empties AssetBundleData and starts its load sequence, then finishes the
 * state on success or logs the exception and sends the "Error" event.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using ellania;
using MiniJSON;
using System;
using ellania.Tutorial;
using ellania.State;

namespace ellania.Title
{
	/// <summary>
	/// assetバンドルのロード
	/// </summary>
	[ActionCategory("Title")]
	public class AssetSystemDataDownloadState : FsmStateAction
	{
		public override void OnEnter()
		{
			_download();
		}

		private void _download(){
			// Clear runs first, so the sequence starts from empty data.
			global::AssetBundleData.Instance.Clear();
			global::AssetBundleData.Instance.StartSequence(_callbackComplete, _callbackError);
		}

		private void _callbackComplete(){
			Finish();
		}
		
		private void _callbackError( Exception in_exception ){
			Debug.Log("ex:" + in_exception );
			
			Fsm.Event("Error");
		}
	}
}
