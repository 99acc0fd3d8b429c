/*
 * PlayMaker action that sends an account transfer request built from the handover popup's ID,
 * password and agreement plus this device's UUID. On success it stores the returned account ID in
 * PlayerPrefs and ServerComm before the base success handling runs.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using ellania;

using ellania.State;

namespace ellania.Title
{
	/// <summary>
	/// 引き継ぎ通信
	/// </summary>
	[ActionCategory("Title")]
	public class HandoverConnection : ConnectionBaseState
	{
		public override void OnEnter()
		{
			HandoverCheck handover_check = TitleMain.instance.title_popup_window_parameter_setting_connecter.handover_check;

			string handover_id = handover_check.handover_id;
			string uuid = ServerComm.GetUUID();
			string password = handover_check.password;
			int device_type = 2;

			// Only the output of Utility.md5 is sent, not the typed password.
			password = Utility.md5( password );
			int agree = handover_check.agree ? 1 : 0;

			_request( CommonAccountTransferRequest.Create( handover_id, uuid, password, device_type, agree ) );
		}

		protected override void _requestSuccess(ServerWebResponse in_response)
		{
			CommonAccountTransferResponse response = in_response as CommonAccountTransferResponse;

			PlayerPrefs.SetString( "AccountID", response.account_id );
			// Saved before the base handler runs, so the new ID is already persisted when the
			// state moves on.
			PlayerPrefs.Save();
			ServerComm.SetAccountID( response.account_id );

			base._requestSuccess( in_response );
		}

		protected override void _requestFailure(ServerWebResponse in_response)
		{
			base._requestFailure( in_response );
		}
	}
}
