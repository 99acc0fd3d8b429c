/*
 * Each frame it reads the current capacity for the shop's selected list type from user data and
 * sets the cap to 500. It then sends Over when the capacity has reached the cap, or Possible when
 * it is below.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Shop
{
	[ActionCategory( "Shop" )]
	public class ExtentionConectionState : FsmStateAction
	{
		ShopMain	shop_main_instance_;
		
		public override void OnEnter()
		{
			shop_main_instance_ = Singleton<ShopMain>.instance;
		}
		
		public override void OnUpdate()
		{
			selectExtention();
			
			// The two checks are exclusive, so each update sends exactly one event; for any other
			// list type, the values left from before are compared.
			if( shop_main_instance_.base_extention >= shop_main_instance_.rimit_exception ){
				shop_main_instance_.main_fsm.SendEvent( "Over" );
			}
			
			if( shop_main_instance_.base_extention < shop_main_instance_.rimit_exception ){
				shop_main_instance_.main_fsm.SendEvent( "Possible" );
			}

		}
		
		private void selectExtention()
		{
			if( shop_main_instance_.list_type == ShopList.CharactorPossetion ){
				shop_main_instance_.base_extention = GameSystem.instance.game_data.user_data.character_card_max;
				shop_main_instance_.rimit_exception = 500;
			}else if( shop_main_instance_.list_type == ShopList.AblityCard ){
				shop_main_instance_.base_extention = GameSystem.instance.game_data.user_data.ability_card_max;
				shop_main_instance_.rimit_exception = 500;
			}else if( shop_main_instance_.list_type == ShopList.BattlePiece ){
				shop_main_instance_.base_extention = GameSystem.instance.game_data.user_data.battlepiece_max;
				shop_main_instance_.rimit_exception = 500;
			}
		}
	}
}
