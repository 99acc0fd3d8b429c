/*
 * Connection state that asks the server to extend the slot for ShopMain.shop_id_, with the hit
 * mask blocking input while the request runs. On success it stores the returned card_max as
 * extention_num for the final popup, updates the header's stone count and finishes. On failure it
 * turns the Android back key off before the base handling runs.
 */
using HutongGames.PlayMaker;
using ellania;

namespace ellania.Shop
{
	[ActionCategory("Shop")]
	public class ExtentionPossibleConection : ellania.State.ConnectionLauncherDesableState
	{
		private ShopMain shop_main_ = null;

		public ExtentionPossibleConection()
		{
			
		}
		
		public override void OnEnter()
		{
			shop_main_ = ShopMain.instance;
			shop_main_.setHitMaskEnable( true );
			
			_request( CardExtendRequest.Create( shop_main_.shop_id_ ) );
		}

		
		public override void OnExit()
		{
			shop_main_.setHitMaskEnable( false );
		}
		
		protected override void _requestSuccess( ServerWebResponse in_response )
		{
			CardExtendResponse response = in_response as CardExtendResponse;
			
			shop_main_.extention_num = response.card_max;
			GameSystem.portal_manager._header_ctrl.SetStone(response.cp_num);
			
			base.Finish();
		}
		
		
		protected override void _requestFailure( ServerWebResponse in_response )
		{
			shop_main_.android_back_key.enabled = false;
			base._requestFailure( in_response );
		}
	}
}
