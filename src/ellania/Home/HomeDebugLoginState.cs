/*
 * Logs in against HomeMain's debug server path. It fires Skip when debug login is off or staging
 * is already set, and logs an error and stops when no account ID exists. Otherwise it restores
 * audio volumes, points ServerComm at the debug path, marks staging and sends a login request.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Home
{
	[ActionCategory("Home")]
	public class HomeDebugLoginState : ellania.State.ConnectionBaseState
	{
		public HomeDebugLoginState() {}
		
		public override void OnEnter()
		{
			if( Portal.HomeMain.instance.debug_login == false )
			{
				Fsm.Event( "Skip" );
				return;
			}
			
			if( NetworkContext.isStaging == true )
			{
				Fsm.Event( "Skip" );
				return;
			}
			
			string account_id = ServerComm.GetAccountID();
			
			if( account_id == string.Empty )
			{
				Debug.LogError( "アカウントが無いです。一度タイトルまで遷移してきてください。" );
				return;
			}
			
			// Volumes are stored as integers from PlayerPrefs and divided by ten, so a stored 7
			// becomes 0.7.
			GameSystem.instance.audio_system.bgm_volume = PlayerPrefs.GetInt( "valume_bgm" ) / 10.0f;
			GameSystem.instance.audio_system.se_volume = PlayerPrefs.GetInt( "volume_se" ) / 10.0f;
			GameSystem.instance.audio_system.voice_volume = PlayerPrefs.GetInt( "volume_voice" ) / 10.0f;
			
			string server_path = Portal.HomeMain.instance.debug_server_path;
			ServerComm.SetRootURL( server_path );
			ServerComm.SetURL( server_path );

			NetworkContext.isStaging = true;
			
			_request( LoginRequest.Create( account_id, "secure_id", "0.0.1", ServerComm.GetUUID(), 0, 0, string.Empty, string.Empty ) );
		}
	}
}
