/*
 * Selection logic for the card sell list. Taps toggle a card in sell_list_, capped at 100, and
 * each change recalculates SellInfomation and forces a list update; long taps save the selection
 * and scroll position, then leave for the card detail scene. Cards in the party, marked not for
 * sale or locked get overlay callbacks that mask them and disable their colliders, while cards set
 * elsewhere get an unmasked overlay only. setReturnData rebuilds the selection from saved IDs.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ellania.Sell
{
	public class SellListHolder : CharacterListHolder<SellMain> {
		
		[SerializeField]
		GameObject select_object_;

		[SerializeField]
		GameObject locked_object_;

		[SerializeField]
		GameObject other_set_object_;

		[SerializeField]
		GameObject party_object_;

		[SerializeField]
		GameObject no_sell_object_;
		
		[SerializeField]
		SellInfomation sell_infomation_;
		List<ListCharacterData> sell_list_ = new List<ListCharacterData>();
		public SellInfomation sell_infomation{ get { return sell_infomation_; } }
		

		public void resetSell()
		{
			sell_list_.Clear();
			// Pushes the empty list so the shown totals and button state reset too.
			sell_infomation_.setInfomation(sell_list_);
		}

		public void setReturnData(List<long> in_data)
		{
			foreach(var card_instance in in_data)
			{
				var data = character_list_.getCharacter(card_instance);
				data.setCallback = setSelectCallback;
				sell_list_.Add(data);
			}
			
			sell_infomation_.setInfomation(sell_list_);
		}

		public void setOtherSet()
		{
			foreach(var data in character_list_.character_list)
			{
				var in_other_set = CardUtility.checkOtherSet(data.card_entity.base_.card_id, true);
				
				if( in_other_set )
				{
					data.setCallback += setOtherSetCallback;
				}
			}
		}

		protected override void _setLock(bool in_lock_mode)
		{
			foreach(var data in character_list_.character_list)
			{
				if( CardUtility.isParty(data.card_entity) )
				{
					data.setCallback += setPartyCallback;
				}

				if (data.card_entity.chara_.not_sell != 0)
				{
					data.setCallback += setNoSellCharacterCallback;
				}


				if( data.card_entity.base_.is_lock != 0)
				{
					data.setCallback += setLockCallback;
				}
			}
		}
		
		protected override void _pushIconEvent(ListCharacterIcon in_icon)
		{
			//長押しかどうかの確認
			if( is_longtap_ == true )
			{
				return;
			}

			Singleton<SellMain>.instance.playSe("select");
			
			if(false == _checkSelect(in_icon.character_data))
			{
				// Additions past 100 cards are dropped silently, though the select sound has
				// already played.
				if(sell_list_.Count < 100)
				{
					in_icon.character_data.is_sell = true;
					in_icon.character_data.setCallback += setSelectCallback;
					sell_list_.Add(in_icon.character_data);
				}
			}
			else
			{
				// A card already in sell_list_ is deselected: is_sell is cleared and its select
				// overlay callback removed.
				in_icon.character_data.is_sell = false;
				in_icon.character_data.setCallback -= setSelectCallback;
				sell_list_.Remove(in_icon.character_data);
			}

			sell_infomation_.setInfomation(sell_list_);
			character_list_.force_update = true;
		}

		//カードの詳細画面へ CF-2215
		protected override void _pushLongIconEvent(ListCharacterIcon in_icon)
		{
			//ロングタップ中に立てる。
			//_pushIconEventよりも先に呼ばれるタイミングのため、ここで立てます。
			is_longtap_ = true;

			SellMain main = Singleton<SellMain>.instance;
			main.playSe("select");
			
			// The selected IDs and scroll value go into the return data passed to the detail scene
			// as prev_param, so the sell screen can be restored from them.
			main.sell_return_data.setSellData(sell_infomation_.getCharacterIdList());
			main.sell_return_data.scroll_value = character_list_.scroll_area.Value;

			var data = new CharacterInfo.CharacterInfoData();
			data.temp_card_data = in_icon.card_entity.base_;
			data.mode = CharacterInfo.CharacterInfoData.Mode.View;
			data.prev_param = main.sell_return_data;
			
			main.next_scene_name = "CharacterInfomation";
			main.next_parameter = data;
			// The scene change goes through the main FSM's Back event rather than a direct load.
			main.main_fsm.SendEvent("Back");
		}

		protected override void Awake()
		{
			base.Awake();
			// se_holder_ is set after base.Awake, so the SellMain singleton must exist by this
			// object's Awake.
			se_holder_ = Singleton<SellMain>.instance;
		}

		bool _checkSelect(ListCharacterData in_data)
		{
			if(sell_list_.Contains(in_data)) {
				return true;
			}
			return false;
		}

		void setSelectCallback(ListCharacterIcon in_icon)
		{
			createAttachIcon(in_icon, select_object_, true);
		}

		void setNoSellCharacterCallback(ListCharacterIcon in_icon)
		{
			createAttachIcon(in_icon, no_sell_object_, true);
			in_icon.icon_collider.enabled = false;
		}
		
		void setLockCallback(ListCharacterIcon in_icon)
		{
			createAttachIcon(in_icon, locked_object_, true);
			in_icon.icon_collider.enabled = false;
		}
		
		void setPartyCallback(ListCharacterIcon in_icon)
		{
			createAttachIcon(in_icon, party_object_, true);
			in_icon.icon_collider.enabled = false;
		}
		
		void setOtherSetCallback(ListCharacterIcon in_icon)
		{
			createAttachIcon(in_icon, other_set_object_, false);
		}
		
		/// <summary>
		/// A false in_mask_flg leaves the icon's mask unchanged rather than clearing it.
		/// </summary>
		void createAttachIcon(ListCharacterIcon in_icon, GameObject prefab, bool in_mask_flg)
		{
			in_icon.createAtachObject(prefab);
			
			if( in_mask_flg == true ){
				in_icon.setMask(in_mask_flg);
			}
		}
	}
}
