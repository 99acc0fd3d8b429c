/*
 * A list row for one item. setItem stores the data, shows the name and a count prefixed with a
 * multiplication sign, and picks the sprite named from the item id padded to two digits (id 7
 * gives item_icon_07). Pressing its button sends the row to the parent transform as _pushItemItem.
 */
using System.Collections.Generic;

using UnityEngine;

using ellania.Sell;

namespace ellania
{
	public class ItemItem : BaseItem<ItemData>
	{
		ItemData item_data_ = null;

		[SerializeField] private TextMesh item_name_	= null;
		[SerializeField] private TextMesh item_num_		= null;
		[SerializeField] private tk2dSprite item_sprite_	= null;
		[SerializeField] int height_ = 170;

		/// <summary> 縦幅を取得 </summary>
		public override int getHeight()
		{
			return height_;
		}

		public ItemData getItemData() { return item_data_; }
		
		/// <summary> 設定処理 </summary>
		public override void setItem(ItemData in_item)
		{
			item_data_	= in_item;
			item_num_.text	= "×" + (item_data_.num);
			item_name_.text	= item_data_.name;
			
			item_sprite_.SetSprite("item_icon_" + item_data_.item_id.ToString("D2"));
		}

		/// <summary> ボタン呼ばれた </summary>
		void _pushButton()
		{
			if(transform.parent != null)
			{
				transform.parent.SendMessage("_pushItemItem", this);
			}
		}

		void _adoidanceAOTCompileError()
		{
			var pair_list = new List<KeyValuePair<ItemData, Transform>>();
		}
	}
}
