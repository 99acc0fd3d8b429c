/*
 * Connection state that buys the selected item by its shopitem_id, with the hit mask raised during
 * the request. On success the returned stone count replaces the user's cp_num and is shown in the
 * header before the state finishes. On failure the Android back key is turned off first.
 */
using HutongGames.PlayMaker;
using ellania;

namespace ellania.Shop
{
	[ActionCategory("Shop")]
	public class ShopItemBuyConectionState : ellania.State.ConnectionLauncherDesableState
	{
		public ShopItemBuyConectionState()
		{
			
		}
		
		public override void OnEnter()
		{
			ShopMain.instance.setHitMaskEnable( true );
			
			_request( ShopBuyRequest.Create( ShopMain.instance.select_data.shopitem_id ) );
		}

		
		public override void OnExit()
		{				
			ShopMain.instance.setHitMaskEnable( false );
		}
		
		protected override void _requestSuccess( ServerWebResponse in_response )
		{
			ShopBuyResponse response = in_response as ShopBuyResponse;
			
			GameSystem.instance.game_data.user_data.cp_num = response.cp_num;
			GameSystem.portal_manager._header_ctrl.SetStone( response.cp_num );
			
			base.Finish();
		}
		
		
		protected override void _requestFailure( ServerWebResponse in_response )
		{
			ShopMain.instance.android_back_key.enabled = false;
			base._requestFailure( in_response );
		}
	}
}
