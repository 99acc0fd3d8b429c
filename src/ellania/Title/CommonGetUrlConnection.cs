/*
 * PlayMaker action that asks the server for URLs, stores the data host in ServerComm and the asset
 * bundle URL in NetworkContext, then finishes.
 */
using System;
using UnityEngine;
using HutongGames.PlayMaker;

using ellania.State;
using ellania;

namespace ellania.Title
{
	[ActionCategory("Title")]
	public class CommonGetUrlConnection : ConnectionBaseState
	{
		/// <summary>
		/// Code that runs when entering the state.
		/// </summary>
		public override void OnEnter()
		{
			int occation_timing = 2;
			
			_request( CommonGetUrlRequest.Create( "1.0.0" , occation_timing ) );
		}
		
		protected override void _requestSuccess(ServerWebResponse in_response)
		{
			CommonGetUrlResponse response = in_response as CommonGetUrlResponse;
			
			string base_url = response.base_data_url;
			base_url = base_url.Replace( "http://" , string.Empty );
			base_url = base_url.Replace( "https://" , string.Empty );
			base_url = base_url.Replace( "/" , string.Empty );
			Debug.Log( "base url:" + base_url );

			ServerComm.SetURL( base_url );
			NetworkContext.assetURL = response.asset_bundle_url;
			
			// Success calls Finish directly instead of the base success handler.
			Finish();
		}
    }
}
