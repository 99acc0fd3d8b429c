/*
 * A server request state that asks for an invite URL for the system's campaign id and the current
 * platform. On success it opens that URL in the external browser and then runs the base success
 * handling. Failure is left entirely to the base class.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.InviteCode
{
	[ActionCategory("Menu")]
	public class InviteCodeConnectState : State.ConnectionLauncherDesableState
	{
		public InviteCodeConnectState()
		{
			
		}	
		
		public override void OnEnter()
		{
			// Any runtime other than iPhone sends Android.
			int	platform = GameDef.PLATFORM_ANDROID;
			switch( Application.platform )
			{
			case RuntimePlatform.IPhonePlayer:
				platform = GameDef.PLATFORM_IOS;
				break;
			case RuntimePlatform.Android:
				platform = GameDef.PLATFORM_ANDROID;
				break;
			default:
				platform = GameDef.PLATFORM_ANDROID;
				break;
			}
			
			_request( AtomAtomInviteRequest.Create( GameSystem.instance.system_data.atom_campaign_id, platform ) );
		}
		
		protected override void _requestSuccess( ServerWebResponse in_response )
		{
			AtomAtomInviteResponse	response = in_response as AtomAtomInviteResponse;
			
			// The URL is opened before base._requestSuccess runs.
			Application.OpenURL( response.invite_url );
			
			base._requestSuccess( in_response );
		}
		
		protected override void _requestFailure( ServerWebResponse in_response )
		{
			base._requestFailure( in_response );
		}
	}
}
