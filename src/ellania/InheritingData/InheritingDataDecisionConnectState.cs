/*
 * Sends the password registration request. The request is built from the displayed transfer ID, a
 * login secure ID derived from the account ID, the UUID, and the entered password passed through
 * Utility.md5. On success it stores the formatted expiry text, clears both password areas, marks a
 * password as configured and selects the Complete popup before calling the base handler.
 */
using HutongGames.PlayMaker;
using ellania;

namespace ellania.InheritingData
{
	/// <summary>
	/// 引き継ぎデータ パスワード認証登録
	/// </summary>
	[HutongGames.PlayMaker.ActionCategory( "Menu" )]
	public class InheritingDataDecisionConnectState : global::ellania.State.ConnectionLauncherDesableState
	{
        public override void OnEnter()
        {
			string str_take_over_id = Singleton<InheritingDataMain>.instance.inheriting_top.take_over_id_text;
			string str_login_secure_id = Utility.getLoginSecureID( ServerComm.GetAccountID() );
			string str_uuid = ServerComm.GetUUID();
			string str_password = Singleton<InheritingDataMain>.instance.inheriting_top.password_data.password;
			str_password = Utility.md5( str_password );
			_request( CommonAccountTransferPasswordRegistRequest.Create( str_take_over_id, str_login_secure_id, str_uuid, str_password ) );
        }

		protected override void _requestSuccess( ServerWebResponse in_response )
		{
			CommonAccountTransferPasswordRegistResponse response = in_response as CommonAccountTransferPasswordRegistResponse;
			TimeLimitCalculation timer = new TimeLimitCalculation();
			// The formatted expiry is kept on InheritingDataMain so that InheritingDataPopupState
			// can append it to the Complete popup message.
			Singleton<InheritingDataMain>.instance.password_limit_time_text = timer.getLimitDateTime( response.limit_time );
			Singleton<InheritingDataMain>.instance.inheriting_top.PasswordInputCompletion( true );
			// This is set before the base handler runs, so any later getPopupData lookup finds the
			// Complete entry.
			Singleton<InheritingDataMain>.instance.display_popup_state = PopupState.Complete;
			base._requestSuccess( in_response );
		}
		protected override void _requestFailure( ServerWebResponse in_response )
		{
			base._requestFailure( in_response );
		}
	}
}
