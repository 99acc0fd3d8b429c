/*
 * One shop menu button. When pushed, it records its list type and item id on ShopMain, plays a
 * sound and sends its state name as an event to the main FSM; ShopMain.Awake assigns that name
 * from its button table.
 */
using UnityEngine;
using ellania;

namespace ellania.Shop
{
	public class ShopButton : MonoBehaviour
	{
		#region 変数
			[SerializeField]
			private ShopMain shop_main_instance_;
			
			[SerializeField]
			private UnityEngine.BoxCollider2D button_collider_;
			
			public string state_name
			{
				set { state_name_ = value; }
			}
			
			public UnityEngine.BoxCollider2D button_collider
			{
				get { return button_collider_; }
			}
			
			[SerializeField]
			private ShopList shoplist_type_;
			
			[SerializeField]
			private int shop_item_id_;
			
			private string state_name_;
		#endregion



		public void setEnableCheck( bool in_enabled )
		{
			button_collider_.enabled = in_enabled;
		}
		
		private void _pushButton()
		{
			shop_main_instance_.list_type = shoplist_type_;
			shop_main_instance_.shop_id_  = shop_item_id_;
			shop_main_instance_.playSe("select");
			
			// The MariaPeace event turns the Android back key off before the FSM moves on.
			if( state_name_ == "MariaPeace" )
			{
				ShopMain.instance.android_back_key.enabled = false;
			}

			
			shop_main_instance_.main_fsm.SendEvent( state_name_ );
		}
	}
}
