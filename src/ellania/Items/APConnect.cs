/*
 * A connection state for recovering AP. It dims the item list mask and asks the server to recover
 * AP with argument 1. On success it writes the returned AP to the header display and to local user
 * data, updates CP the same way, then finishes.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Items
{
	[ActionCategory("Menu")]
	
	//	AP回復処理
	public class APConnect : State.ConnectionLauncherDesableState
	{
		CreateItemMain	item_main_instance;

		public APConnect()
		{

		}	
		
		public override void OnEnter()
		{
			item_main_instance = Singleton< CreateItemMain >.instance;
			item_main_instance.list_mask.FadeAlphaTo( Constants.kPopupFadeAlpha );

			//	APを回復する
			_request
			(
				UserRecoverApRequest.Create
				(
					1
				)
			);
		}
		
		protected override void _requestSuccess( ServerWebResponse in_response )
		{
			UserRecoverApResponse	response = in_response as UserRecoverApResponse;

			_apRecover( response.val );
			_setCP( response.cp_num );

			base.Finish();
		}

		/// <summary>
		/// The argument is the AP after recovery. It is shown against the header's current maximum
		/// and written into time_recover slot 0, and the other fields of that entry are left as
		/// they are.
		/// </summary>
		private	void	_apRecover( int in_recover_after_val )
		{
			//	AP最大値
			int	ap_max = GameSystem.portal_manager._header_ctrl._ap._ap_max;

			//	APの表示
			GameSystem.portal_manager._header_ctrl.SetAP( in_recover_after_val, ap_max, 0 );

			//	回復時刻の値だけを更新
			GameSystem.instance.game_data.user_data.time_recover[ 0 ].val = in_recover_after_val;
		}

		private	void	_setCP( int in_cp_num )
		{
			//	CPの表示
			GameSystem.portal_manager._header_ctrl.SetStone( in_cp_num );
			//	CPの更新
			GameSystem.instance.game_data.user_data.cp_num = in_cp_num;
		}
	}
}
