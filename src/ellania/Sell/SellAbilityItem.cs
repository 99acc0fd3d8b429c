/*
 * List item for an ability card on the sell screen. setItem fills the name and type sprite from
 * the card entity, hides rarity and star, and shows the selection state; selected items show their
 * select markers and grey their sprites and name. Clicks go by SendMessage to the entity's
 * send_object, with this item as argument, using a configurable method name.
 */
#pragma warning disable 219
using UnityEngine;
using System.Collections.Generic;

namespace ellania.Sell
{
	public class SellAbilityItem : BaseItem<SellCardEntity>
	{
		[SerializeField]
		GameObject setting_;
		
		[SerializeField]
		GameObject select_;
		
		[SerializeField]
		GameObject select_cancel_;

		[SerializeField]
		TextMesh name_;
		
		[SerializeField]
		BoxCollider2D item_collider_;
		
		[SerializeField]
		tk2dSprite type_text_;

		[SerializeField]
		tk2dSprite rarity_number_;
		
		[SerializeField]
		tk2dSprite star_;
		
		/// <summary>
		/// Size reported to the list layout through getWidth and getHeight; defaults are 300 by
		/// 160.
		/// </summary>
		[SerializeField]
		int width_ = 300;
		
		[SerializeField]
		int height_ = 160;

		[SerializeField]
		tk2dSprite[] sprite_list_;
		
		[SerializeField]
		string method_name_ = "_pushAbilityItem";
		
		GameObject send_object_;
		SellCardEntity card_entity_;
		bool is_lock_;

		////////////////////////////////
		// プロパティ
		////////////////////////////////
		public TextMesh ability_name{
			get{ return name_; }
		}
		
		public tk2dSprite type_text{
			get{ return type_text_; }
		}
		
		public tk2dSprite rarity_number{
			get{ return rarity_number_; }
		}
		
		public tk2dSprite star{
			get{ return star_; }
		}
		
		public BoxCollider2D item_collider
		{
			get{ return item_collider_; }
		}

		////////////////////////////////
		// publicメソッド
		////////////////////////////////
		public SellCardEntity getCardEntity()
		{
			return card_entity_;
		}
		
		public bool isLock()
		{
			return is_lock_;
		}

		////////////////////////////////
		// BaseItemの実装
		////////////////////////////////
		public override int getWidth()
		{
			return width_;
		}
		
		public override int getHeight()
		{
			return height_;
		}

		public override void setItem(SellCardEntity in_item)
		{
			// Reset before each fill so an earlier entity's equip marker does not persist; it is
			// shown again below only for equipped entities.
			setting_.SetActive(false);
			card_entity_ = in_item;
			send_object_ = in_item.send_object;

			name_.text = card_entity_.ability_.name;
			CardUtility.setAbilityTypeSprite(type_text_, card_entity_.ability_.type);

			type_text_.gameObject.SetActive(true);
			rarity_number_.gameObject.SetActive(false);
			star_.gameObject.SetActive(false);
			
			item_collider_.enabled = true;

			enableSelect(card_entity_.is_select);

			if( in_item.is_equip == true ){
				setting_.SetActive(true);
			}
		}

		public void enableSelect(bool is_select)
		{
			select_.SetActive(is_select);
			select_cancel_.SetActive(is_select);
			
			// Colour is the inverse of selection: a selected item is tinted to 0.5 grey, an
			// unselected one to white.
			setEnableColor(!is_select);
		}
		
		////////////////////////////////
		// privateメソッド
		////////////////////////////////
		protected override void onClick()
		{
			// With no send_object the click is only logged as an error.
			if( send_object_ != null )
			{
				send_object_.SendMessage(method_name_, this);
			}
			else
			{
				Debug.LogError("***** AbilityItem::owner is null *****");
			}
		}

		void setEnableColor(bool is_enable)
		{
			Color color = Color.white;
			if( !is_enable )
			{
				color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
			}
			
			foreach(tk2dSprite sprite in sprite_list_)
			{
				sprite.color = color;
			}

			name_.color = color;
		}
		
		void _adoidanceAOTCompileError()
		{
			// AoTエラー回避用関数
			var kv = new List<KeyValuePair<SellCardEntity, Transform>>();
		}
	}
}
