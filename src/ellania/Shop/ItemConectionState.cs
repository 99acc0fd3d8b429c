/*
 * Connection state that fetches the shop item list while the hit mask is raised. On success it
 * empties the on-screen list, appends every received item to ShopMain.l_item_list, rebuilds the
 * list from that buffer and finishes. On failure it turns the Android back key off before the base
 * handling runs.
 */
using HutongGames.PlayMaker;
using ellania;

namespace ellania.Shop
{
	[ActionCategory("Shop")]
	public class ItemConectionState : ellania.State.ConnectionLauncherDesableState
	{
		public ItemConectionState()
		{
			
		}
		
		public override void OnEnter()
		{
			ShopMain.instance.setHitMaskEnable( true );
			
			_request( ShopListRequest.Create() );
		}

		public override void OnExit()
		{
			ShopMain.instance.setHitMaskEnable( false );
		}
		
		protected override void _requestSuccess( ServerWebResponse in_response )
		{
			ShopListResponse response = in_response as ShopListResponse;
			ShopMain shop = ShopMain.instance;
			
			shop.shop_list_item.deleteItemList();
			
			foreach( global::ShopItemData item in response.list )
			{
				shop.l_item_list.Add( item );
			}
			
			shop.shop_list_item.createItemList(shop.l_item_list);
			
			base.Finish();
		}
		
		protected override void _requestFailure( ServerWebResponse in_response )
		{
			ShopMain.instance.android_back_key.enabled = false;
			base._requestFailure( in_response );
		}
	}
}
