/*
 * On entry, this state logs an error and stops if there is no account ID. Otherwise it points
 * ServerComm's root and request URLs at IapTestMain's server path and sets staging mode. It then
 * sends a login built from the account ID, its secure ID, the UUID and fixed version strings.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using ellania;
using ellania.State;

namespace ellania.Iap {
	/// <summary>
	/// Test login state.
	/// </summary>
	[ActionCategory( "Iap" )]
	public class IapTestLoginState : ConnectionBaseState {

		/// <summary>
		/// Raises the enter event.
		/// </summary>
		override public void OnEnter () {
			string id = ServerComm.GetAccountID();
			if( id == string.Empty ){
				Debug.LogError( "アカウントが無いです。一度タイトルまで遷移してきてください。");
				return ;
			}

			string path = Singleton<IapTestMain>.instance.server_path;
			ServerComm.SetRootURL( path );
			ServerComm.SetURL( path );
			NetworkContext.isStaging = true;

			int id_prefix = 0;
			int lib_update_level = 0;
			string login_secure_id = Utility.getLoginSecureID( ServerComm.GetAccountID() );
			_request(
				LoginRequest.Create(
					ServerComm.GetAccountID(),
					login_secure_id,
					"1.0.0",
					ServerComm.GetUUID(),
					id_prefix,
					lib_update_level,
					"1.0.0",
					"1.0.0"
				)
			);
		}
	}
}
