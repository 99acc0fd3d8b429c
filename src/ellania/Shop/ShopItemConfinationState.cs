/*
 * Purchase confirmation state. On entry it fades the list, moves the top list animation to point
 * 2, plays the scale animation, and fills the message and item-name texts from the current list
 * type and the selected item. The back key sends "Cancel". On exit it unhooks the back key,
 * reverses the animation, clears the fade and turns the popup collider off.
 */
using HutongGames.PlayMaker;
using ellania;

namespace ellania.Shop
{
	[ActionCategory("Shop")]
	public class ShopItemConfinationState : FsmStateAction
	{
		public ScaleAnimation scale_animation_;
		
		public UnityEngine.TextMesh l_message;
		
		public UnityEngine.TextMesh l_item_name;
		
		private ShopMain shop_main_ = null;
		
		public ShopItemConfinationState()
		{

		}
		
		public override void OnEnter()
		{
			shop_main_ = ShopMain.instance;
			
			shop_main_.list_fade.FadeAlphaTo( Constants.kPopupFadeAlpha );
			
			shop_main_.popup_collider.enabled = true;
			
			shop_main_.list_anime_top.setPoint( 2 );
			
			scale_animation_.play();
			shop_main_.popup_num_object.SetActive( true ); 

			l_message.text     = shop_main_.popup_data.getPopupMessage( shop_main_.list_type );
			l_item_name.text   = shop_main_.select_data.title;
			
			shop_main_.android_back_key.back += _androidBackKey;
		}

		public override void OnExit()
		{
			shop_main_.android_back_key.back -= _androidBackKey;
			scale_animation_.reverse();
			shop_main_.list_fade.FadeAlphaTo( 0.0f );

			shop_main_.popup_collider.enabled = false;
		}

		
		private void _androidBackKey()
		{
			ShopMain.instance.playSe( "cancel" );
			ShopMain.instance.android_back_key.back -= _androidBackKey;
			ShopMain.instance.main_fsm.SendEvent( "Cancel" );
		}
	}
}
