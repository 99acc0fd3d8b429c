/*
 * Fetches the player's item list and keeps only items whose ids appear in
 * RecoverPopupMain.item_id_list. It stores them as ap_recover_item_list, builds the list rows from
 * them, then defers to the base class. The launcher panel is disabled while this runs.
 */
using System.Collections.Generic;

namespace ellania.RecoverPopup
{
	/**
	 * アイテムリスト取得
	 */
	[HutongGames.PlayMaker.ActionCategory("RecoverPopup")]
	public class RecoverItemConnectionState : ellania.State.ConnectionBaseState
	{
		/**
		 * コンストラクタ
		 */
		public RecoverItemConnectionState(){}
		
		/**
		 * 開始
		 */
		public override void OnEnter()
		{
			GameSystem.portal_manager._launcher_ctrl.EnablePanel( false );

			_request( ItemListRequest.Create() );
		}
		
		/**
		 * 成功
		 */
		protected override void _requestSuccess( ServerWebResponse in_response )
		{
			ItemListResponse response = in_response as ItemListResponse;

			List<ItemData> item_list = new List<ItemData>();

			// Each response item is checked against every configured id, so an id listed twice
			// adds the item twice. The order follows the server response.
			foreach( var response_item in response.item_list )
			{
				//	回復用アイテム判定
				foreach( var recover_item_id in Singleton<RecoverPopupMain>.instance.item_id_list )
				{
					//	IDが同じ
					if( response_item.item_id == recover_item_id )
					{
						//	リストにいれる
						item_list.Add( response_item );
					}
				}
			}
		
			//	取得データを渡す
			Singleton<RecoverPopupMain>.instance.ap_recover_item_list = item_list;
			Singleton<RecoverPopupMain>.instance.ap_recover_list.createItemList( item_list );
		
			
			//	基底側の処理を行う
			base._requestSuccess( in_response );
		}
		
		/**
		 * 失敗
		 */
		protected override void _requestFailure( ServerWebResponse in_response )
		{
			base._requestFailure( in_response );
		}
	}
}	
