/*
 * When the state is entered, it dims the item list behind a popup mask and sends an item list
 * request through the base state's _request. On success it either fires "NoItem" for an empty list
 * or adds the items to the CreateItemMain singleton's list, builds the on-screen list from it and
 * finishes.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Items
{
	[ActionCategory("Menu")]
	public class ItemsStartConnectState : ellania.State.ConnectionLauncherDesableState
	{
		private CreateItemMain item_main_instance;
		
		
		public ItemsStartConnectState()
		{
		}

		public override void OnEnter ()
		{
			// The singleton is cached here so that _requestSuccess, which runs later, uses the
			// same instance.
			item_main_instance =  Singleton<CreateItemMain>.instance;
			item_main_instance.list_mask.FadeAlphaTo(Constants.kPopupFadeAlpha);
			_request( ItemListRequest.Create() );
		}

		protected override void _requestSuccess (ServerWebResponse in_response)
		{
			ItemListResponse response = in_response as ItemListResponse;

			// An empty list never reaches Finish, so the FSM must handle "NoItem" to move on.
			if ( response.item_list.Length <= 0 ) {
				Fsm.Event( "NoItem" );
				return;
			}

			// Items are appended, so anything already in l_item_list stays in front of them.
			foreach ( ItemData data in response.item_list ) {
				item_main_instance.l_item_list.Add( data );
			}

			item_main_instance.item_list.createItemList( item_main_instance.l_item_list );
			Finish();
		}
	}
	
	public class UseItemData
	{
		public int item_id;
	}
}
