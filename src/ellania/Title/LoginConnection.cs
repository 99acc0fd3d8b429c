/*
 * PlayMaker action that logs in with the stored account ID, a secure ID derived from it, the
 * device UUID and fixed version strings, then finishes on success without reading the response.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using MiniJSON;
using ellania;

using ellania.State;

namespace ellania.Title
{
	[ActionCategory("Title")]
	public class LoginConnection : ConnectionBaseState
	{
		/// <summary>
		/// Code that runs when entering the state.
		/// </summary>
		public override void OnEnter()
		{
			int is_detail_info = 0;
			int occation_timing = 0;
			
			// These overwrite the zero defaults, so both values sent are 2.
			is_detail_info = 2;
			occation_timing = 2;
			
			string login_secure_id = Utility.getLoginSecureID( ServerComm.GetAccountID() );

			_request (LoginRequest.Create (
				ServerComm.GetAccountID(),
				login_secure_id,
				"1.0.0",
				ServerComm.GetUUID(),
				is_detail_info,
				occation_timing,
				"1.0.0",
				"1.0.0") );
		}
		
		protected override void _requestSuccess(ServerWebResponse in_response)
		{
			Finish();
		}
    }
}
