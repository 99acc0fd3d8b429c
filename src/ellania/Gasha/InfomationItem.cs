/*
 * One scroll-list entry showing a character card, its two abilities and, depending on the info
 * type, an exchange or gasha button. setItem creates the card child once, restores the button
 * state and fills in the ability texts. It then resets the ObjectPosKeeper, shifts blocks down and
 * grows the window for a tall card or for ability texts longer than two lines, adding the extra
 * height to bg_plus_height_ for getHeight. Card images load through the ILoadObj methods. onClick
 * hands the item or pack to GashaMain and sends an event to the current sub-FSM.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ellania.Gasha
{
	public class InfomationItem : GashaBaseItem,ILoadObj
	{
		enum UIBlock
		{
			Ability1,
			Ability2,
			Footer,
		}

		enum Window
		{
			Ability,
		}

		[SerializeField]
		GameObject chara_item_prefab_;

		[SerializeField]
		Transform chara_root_;

		[SerializeField]
		float font_height_ = 20.0f;

		[SerializeField]
		TextMesh[] ability_name_;
		[SerializeField]
		BoxText[] ability_text_;
		[SerializeField]
		tk2dSprite[] ability_type_;
		[SerializeField]
		TextMesh button_num_;
		GashaCharaItem chara_item_;

		[SerializeField]
		ObjectPosKeeper obj_pos_keeper_;

		float bg_plus_height_;

		Color button_color_;
		Color button_num_color_;

		GashaInfoData card_info_;

		/// <summary>
		/// Base 450 plus the extra height from the last setItem; e.g. a card 30 taller plus a ring
		/// button gives 450 + 30 + 50 = 530.
		/// </summary>
		public override int getHeight()
		{
			return 450 + (int)bg_plus_height_;
		}

		/// <summary>
		/// A null argument reapplies the last stored data; chara_item_ and card_info_ are set only
		/// by a non-null call, so one must come first.
		/// </summary>
		public override void setItem(object in_item)
		{
			bool create = false;
			
			GashaInfoData info_data;
			if(in_item != null)
			{
				info_data = in_item as GashaInfoData;
				card_info_ = info_data;
				
				create = true;
				
				// The card child and the original button colours are captured only on the first
				// fill; later fills reuse them.
				if(chara_item_ == null)
				{
					GameObject obj = Instantiate(chara_item_prefab_) as GameObject;
					obj.transform.parent = chara_root_;
					obj.transform.localPosition = Vector3.zero;
					chara_item_ = obj.GetComponent<GashaCharaItem>();
					button_color_ = ui_item_.gameObject.GetComponent<tk2dSprite>().color;
					button_num_color_ = button_num_.color;
				}
			}else{
				info_data = card_info_;
			}
			
			// Colliders and button colours are forced back, since a previous setItem may have
			// greyed out and disabled the button.
			ComponentEnableController<BoxCollider2D>.setForcedEnableAll(gameObject,true);
			ui_item_.gameObject.GetComponent<tk2dSprite>().color = button_color_;
			button_num_.color = button_num_color_;

			CharacterBase chara = GameSystem.master_storage.getCharacter(info_data.base_id_);
			chara_item_.setItem(chara.base_id);
			
			for(int index = 0;index < ability_name_.Length;++index)
			{
				// Slot 0 uses the character's first ability id and every other slot the second; a
				// null ability leaves that slot's old texts in place.
				AbilityBase ability = GameSystem.master_storage.getAbility(index == 0 ? chara.ability_id_1 : chara.ability_id_2);
				if(ability != null)
				{
					ability_name_[index].text = ability.name;
					ability_text_[index].text = CardUtility.getAbilityText(ability, 1);
					CardUtility.setAbilityTypeSprite(ability_type_[index],ability.type);
				}
			}

			// Restores the positions and sizes captured on first use, so shifts from the previous
			// data do not add up.
			obj_pos_keeper_.init();

			bg_plus_height_ = 0.0f;
			// A card window taller than normal pushes the first block and the footer down by the
			// same amount.
			if(chara_item_.window_plus_y > 0.0f)
			{
				obj_pos_keeper_.moveObject(0,0,new Vector3(0.0f,-chara_item_.window_plus_y,0.0f));
				obj_pos_keeper_.moveObject((int)UIBlock.Footer,(int)UIBlock.Footer,new Vector3(0.0f,-chara_item_.window_plus_y,0.0f));
				bg_plus_height_ += chara_item_.window_plus_y;
			}

			float plus_y = 0.0f;
			// ability 1
			{
				float height = ability_text_[0].gameObject.GetComponent<TextMesh>().renderer.bounds.size.y;
				// Text taller than two lines of font_height_ pushes the later blocks down; e.g.
				// font height 20 and text 55 high give adjust 15, so Ability2 through Footer move
				// 15 down.
				float adjust = height - (font_height_ * 2.0f);
				if(adjust > 0.0f)
				{
					obj_pos_keeper_.moveObject((int)UIBlock.Ability2,(int)UIBlock.Footer,new Vector3(0.0f,-adjust,0.0f));
					plus_y += adjust;
				}
			}
			// ability 2
			{
				float height = ability_text_[1].gameObject.GetComponent<TextMesh>().renderer.bounds.size.y;
				float adjust = height - (font_height_ * 2.0f);
				if(adjust > 0.0f)
				{
					// The second ability only has the footer below it to push.
					obj_pos_keeper_.moveObject((int)UIBlock.Footer,(int)UIBlock.Footer,new Vector3(0.0f,-adjust,0.0f));
					plus_y += adjust;
				}
			}
			
			// The ability window grows by the sum of both overflows.
			if(plus_y > 0.0f)
			{
				obj_pos_keeper_.spreadWindow((int)Window.Ability,new Vector2(0.0f,plus_y));
				bg_plus_height_ += plus_y;
			}
			
			// Info hides the button. Both ring types show it, add 50 to the height, and grey it
			// out with its collider off when the ring count is below the price or no lots remain.
			switch(info_data.type_)
			{
				case GashaInfoData.Type.Info:
					ui_item_.gameObject.SetActive(false);
					break;
				case GashaInfoData.Type.RingChara:
					ui_item_.gameObject.SetActive(true);
					ui_item_.gameObject.GetComponent<tk2dSprite>().SetSprite("button_Exchange");
					button_num_.text = info_data.item_data_.price.ToString();
					if(info_data.item_data_.price > Singleton<GashaMain>.instance.ring_num)
					{
						ui_item_.gameObject.GetComponent<BoxCollider2D>().enabled = false;
						ui_item_.gameObject.GetComponent<tk2dSprite>().color = Color.gray;
						button_num_.color = Color.gray;
					}
					bg_plus_height_ += 50.0f;
					break;
				case GashaInfoData.Type.RingGasha:
					ui_item_.gameObject.SetActive(true);
					ui_item_.gameObject.GetComponent<tk2dSprite>().SetSprite("button_gasha_n");
					button_num_.text = info_data.point_.ToString();
					int lot_num = Singleton<GashaMain>.instance.getLotNum(info_data.pack_);
					if(lot_num == 0)
					{
						ui_item_.gameObject.GetComponent<BoxCollider2D>().enabled = false;
						ui_item_.gameObject.GetComponent<tk2dSprite>().color = Color.gray;
						button_num_.color = Color.gray;
					}
					bg_plus_height_ += 50.0f;
					break;
			}
			
			// On the first fill the card stays hidden until loadCardTexture turns it on.
			if(create)
			{
				chara_item_.enableCard(false);
			}
		}

		public void loadObj()
		{
			loadCard();
		}
		
		public void loadTexture()
		{
			loadCardTexture();
		}

		public void loadCard()
		{
			chara_item_.loadCard();
		}

		public bool isLoadError()
		{
			return chara_item_.isError();
		}
		
		public void loadCardTexture()
		{
			chara_item_.loadCardTexture();
			chara_item_.enableCard(true);
		}
		
		protected override void onClick()
		{
			Debug.Log("onClick");

			Singleton<GashaMain>.instance.playSe("select");

			// RingChara stores its item and sends Exchange; RingGasha stores the pack and its
			// type, sets the count and sends Lot to the current sub-FSM.
			switch(card_info_.type_)
			{
				case GashaInfoData.Type.Info:
					break;
				case GashaInfoData.Type.RingChara:
					Singleton<GashaMain>.instance.item_data = card_info_.item_data_;
					Singleton<GashaMain>.instance.substate_controller.current_fsm.SendEvent("Exchange");
					break;
				case GashaInfoData.Type.RingGasha:
					Singleton<GashaMain>.instance.gacha_pack = card_info_.pack_;
					Singleton<GashaMain>.instance.gasha_type = GashaUtility.getGashaType(card_info_.pack_);
					Singleton<GashaMain>.instance.gasha_count = 1;//リングガシャは1回のみ
					Singleton<GashaMain>.instance.substate_controller.current_fsm.SendEvent("Lot");
					break;
			}
		}

		public override void release()
		{
			if(chara_item_ != null)
			{
				//画像のアンロードはここで行う
				chara_item_.release();
			}
		}

		protected override void exit ()
		{
			//スクロールアイテム画像のアンロードはここで行う
			if(chara_item_ != null)
			{
				chara_item_.dispose();
			}
			base.exit ();
		}

		private void _adoidanceAOTCompileError()
		{
			List<object> list = new List<object>();
		}
	}
}
