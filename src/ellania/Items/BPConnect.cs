/*
 * A connection state for recovering BP. It dims the item list mask and asks the server to recover
 * BP with argument 1. On success it shows the returned value as spirit in the header, stores it
 * locally, updates the CP display and data from the response, then finishes.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Items
{
	[ActionCategory("Menu")]
	//	BP回復処理
	public class BPConnect : State.ConnectionLauncherDesableState
    {
		CreateItemMain	item_main_instance;

		public BPConnect()
		{

		}	
		
		public override void OnEnter()
		{
			item_main_instance = Singleton< CreateItemMain >.instance;
			item_main_instance.list_mask.FadeAlphaTo( Constants.kPopupFadeAlpha );

			//	BPを回復する
			_request
			(
				UserRecoverBpRequest.Create
				(
					1
				)
			);
		}
		
		protected override void _requestSuccess( ServerWebResponse in_response )
		{
			UserRecoverBpResponse	response = in_response as UserRecoverBpResponse;

			_bpRecover( response.val );
			_setCP( response.cp_num );

			base.Finish();
		}

		/// <summary>
		/// The argument is the value after recovery. It is shown against the header's current
		/// spirit maximum and written into time_recover slot 1, which is the slot after the one
		/// APConnect uses.
		/// </summary>
		private	void	_bpRecover( int in_recover_after_val )
		{
			int	max_spirit = GameSystem.portal_manager._header_ctrl._spirit.max_spirit_;
			
			//	スピリット回復後の表示
			GameSystem.portal_manager._header_ctrl.SetSpirit
			(
				in_recover_after_val,
				max_spirit,
				0
			);
			
			//	回復時刻の値だけを更新
			GameSystem.instance.game_data.user_data.time_recover[ 1 ].val = in_recover_after_val;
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
