/*
 * Item-list browsing state. On entry it shows the title and the list, disables the shop menu
 * buttons and subscribes to the listener's select event. Selecting an item stores it as
 * ShopMain.select_data and sends "Dicide"; the back key sends "Cancel". On exit it unhooks both
 * handlers, returns the title to point 0 and clears l_item_list.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using ellania;

namespace ellania.Shop
{
	[ActionCategory("Shop")]
	public class ShopItemMainState : FsmStateAction
	{
		public PointMoveAnimation shop_title_;

		private ShopMain shop_main_ = null;
		
		public ShopItemMainState()
		{

		}
		
		public override void OnEnter()
		{
			
			shop_main_ = ShopMain.instance;
			
			shop_title_.setPoint( 1 );
			
			// The menu buttons are turned off here, and this state's OnExit does not turn them
			// back on.
			shop_main_.setButton_Eneble( false );
			
			shop_main_.item_list_obejct.SetActive( true );
			
			shop_main_.list_anime_top.setPoint( 1 );

			shop_main_.event_listener.select += _select;
			
			shop_main_.android_back_key.enabled = true;
			shop_main_.android_back_key.back += _androidBackKey;
		}

		public override void OnExit()
		{
			shop_main_.android_back_key.back -= _androidBackKey;
			
			shop_title_.setPoint( 0 );
			
			shop_main_.event_listener.select -= _select;

			shop_main_.l_item_list.Clear();
			
		}
		
		public void _select( global::ShopItemData in_data )
		{
			shop_main_.select_data = in_data;
			shop_main_.playSe( "select" );
			shop_main_.main_fsm.SendEvent( "Dicide" );
		}
		
		private void _androidBackKey()
		{
			shop_main_.android_back_key.back -= _androidBackKey;
			shop_main_.playSe( "cancel" );
			shop_main_.main_fsm.SendEvent( "Cancel" );
		}
	}
}
