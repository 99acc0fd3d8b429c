/*
 * Performs the AP or spirit recovery request for the item chosen in the recovery popup and applies
 * the result. OnEnter sends UserRecoverApRequest for recover_type 0 or UserRecoverBpRequest for 1.
 * On success the returned value updates both the header and the stored user data, and the CP count
 * is updated the same way. The launcher panel is then re-enabled and the state finishes.
 */
namespace ellania.RecoverPopup
{
	/**
	 * BP / AP 回復
	 */
	[HutongGames.PlayMaker.ActionCategory("RecoverPopup")]
	public class RecoverConnectionState : ellania.State.ConnectionLauncherDesableState
	{
		/**
		 * コンストラクタ
		 */
		public RecoverConnectionState() {}

		/**
		 * 開始
		 */
		public override void OnEnter()
		{
			// With not_connected set, OnEnter returns without a request or Finish, so the state
			// does not complete by itself.
			if( Singleton<RecoverPopupMain>.instance.not_connected )
			{
				return;
			}

			var recover_window = Singleton<RecoverPopupMain>.instance.recover_popup_window_custom;
			ItemData recover_data = recover_window.select_item_data;

			if( Singleton<RecoverPopupMain>.instance.recover_type == 0)
			{
				//	AP回復
				_request( UserRecoverApRequest.Create( recover_data.item_id ) );
			}
			else if( Singleton<RecoverPopupMain>.instance.recover_type == 1)
			{
				//	BP回復
				int item_id = recover_data.item_id;
				// Item id 0 is sent unchanged and any other id becomes 1, so 7 is sent as 1.
				item_id = ( item_id == 0 ? item_id : 1 );
				_request( UserRecoverBpRequest.Create( item_id ) );
			}
			else
			{
				// Any other recover_type is logged and the state finishes without sending a
				// request.
				UnityEngine.Debug.LogError("RecoverConnectionState Not recover_type: " + Singleton<RecoverPopupMain>.instance.recover_type  );
				Finish();
			}
		}

		/**
		 * 成功
		 */
		protected override void _requestSuccess( ServerWebResponse in_response )
		{
			int cp = 0;
			// response.val is the value after recovery. It is written to time_recover index 0 for
			// AP or index 1 for spirit, and the header keeps its current maximum.
			if( Singleton<RecoverPopupMain>.instance.recover_type == 0)
			{
				//	AP回復
				UserRecoverApResponse response = in_response as UserRecoverApResponse;
				cp = response.cp_num;
				_apRecover( response.val );
			}
			else if( Singleton<RecoverPopupMain>.instance.recover_type == 1)
			{
				//	BP回復
				UserRecoverBpResponse response = in_response as UserRecoverBpResponse;
				cp = response.cp_num;
				_bpRecover( response.val );
			}
			else
			{
				UnityEngine.Debug.LogError("RecoverConnectionState Not recover_type: " + Singleton<RecoverPopupMain>.instance.recover_type  );
			}

			_setCP( cp );

			//	LAをon
			GameSystem.portal_manager._launcher_ctrl.EnablePanel( true );

			// base._requestSuccess is not called here; Finish ends the state directly.
			Finish();
		}

		//	AP回復
		private void _apRecover( int in_recover_after_val )
		{
			int ap_max = GameSystem.portal_manager._header_ctrl._ap._ap_max;

			//	AP回復
			GameSystem.portal_manager._header_ctrl.SetAP( in_recover_after_val , ap_max , 0);
		
			//	管理でもAP変更
			GameSystem.instance.game_data.user_data.time_recover[0].val = in_recover_after_val;		
		}

		//	BP回復
		private void _bpRecover( int in_recover_after_val )
		{
			int bp_max = GameSystem.portal_manager._header_ctrl._spirit.max_spirit_;

			//	BP回復
			GameSystem.portal_manager._header_ctrl.SetSpirit( in_recover_after_val , bp_max , 0);

			//	管理でもBP変更
			GameSystem.instance.game_data.user_data.time_recover[1].val = in_recover_after_val;		
		}

		//	CP 変更
		private void _setCP( int in_cp_num )
		{
			//	ヘッダーのマリアピースを変更
			GameSystem.portal_manager._header_ctrl.SetStone( in_cp_num );
		
			//	管理でもマリアピース変更
			GameSystem.instance.game_data.user_data.cp_num = in_cp_num;
		}
	}
}
