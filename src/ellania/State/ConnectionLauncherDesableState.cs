/*
 * Wraps the base request flow so the portal launcher panel is disabled before the request is sent.
 * It is re-enabled after the base callback has handled the response, on success and on failure
 * alike. Both steps are skipped when no launcher controller exists.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.State
{
/*! Connection class */
[ActionCategory("ellania")]
public class ConnectionLauncherDesableState : ConnectionBaseState
{
	/// <summary>
	/// リクエスト開始
	/// </summary>
	protected override void _request( object in_func )
	{
		if( GameSystem.portal_manager._launcher_ctrl != null ){
			GameSystem.portal_manager._launcher_ctrl.EnablePanel( false );
		}

		base._request( in_func );
	}
	
	/// <summary>
	/// 通信のコールバック
	/// </summary>
	protected override void _requestCallback( ServerWebResponse in_response )
	{
		base._requestCallback( in_response );
		
		if( GameSystem.portal_manager._launcher_ctrl != null ){
			GameSystem.portal_manager._launcher_ctrl.EnablePanel( true );
		}
	}
	
}

}
