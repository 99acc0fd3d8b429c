/*
 * Requests the account's transfer info on entry. On success it writes the transfer ID to the top
 * screen, records whether a password is already set and shows its expiry, then calls the base
 * handler.
 */
using HutongGames.PlayMaker;
using ellania;

namespace ellania.InheritingData
{
	/// <summary>
	/// 引き継ぎデータ
	/// </summary>
	[HutongGames.PlayMaker.ActionCategory( "Menu" )]
	public class InheritingDataGetConnectState : global::ellania.State.ConnectionLauncherDesableState
	{
		public override void OnEnter()
		{
			_request( CommonGetAccountTransferInfoRequest.Create() );
		}

		protected override void _requestSuccess( ServerWebResponse in_response )
		{
			CommonGetAccountTransferInfoResponse response = in_response as CommonGetAccountTransferInfoResponse;
			InheritingDataMain main = Singleton<InheritingDataMain>.instance;
			main.inheriting_top.take_over_id_text = response.transfer_id;
			// Only the value 1 counts as a configured password; any other number reads as not
			// configured.
			main.password_configured_flg = ( response.is_enable_password == 1 ) ? true : false;
			// This must follow the flag assignment, because setPaswordLimit returns without
			// writing anything while password_configured_flg is false.
			main.inheriting_top.setPaswordLimit( response.limit_time );

			base._requestSuccess( in_response );
		}

		protected override void _requestFailure( ServerWebResponse in_response )
		{
			base._requestFailure( in_response );
		}
	}
}
