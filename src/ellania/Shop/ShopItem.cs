/*
 * One row of the shop item list, filled in by setItem. It copies the item's title, description,
 * price, purchase limit, bought count and icon into its text and sprite fields, and formats the
 * remaining sale time. When _select_item runs, it sends a "select_item" message carrying the item
 * to ShopMain's event listener, which raises the select event that ShopItemMainState handles.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using System.Collections.Generic;
using ellania;

namespace ellania.Shop
{
	public class ShopItem : BaseItem<global::ShopItemData>
	{
		#region 変数
			[SerializeField]
			private tk2dSprite item_icon_;
			
			public global::ShopItemData item_data
			{
				get { return item_data_; }
				set { item_data_ = value; }
			}
			
			[SerializeField]
			private TextMesh item_name_;
			
			[SerializeField]
			private BoxText item_desc_;
			
			[SerializeField]
			private TextMesh peace_count_;
			
			[SerializeField]
			private TextMesh use_time_;
			
			[SerializeField]
			private TextMesh buy_limit_;
			
			[SerializeField]
			private TextMesh bought_num_;		
			
			[SerializeField]
			private GameObject num_obj_;
			
			private global::ShopItemData item_data_;
			
			[SerializeField]
			private int height_ = 100;
		#endregion
		
		/// <summary>
		/// Returns the row height set in the Inspector rather than measuring the content.
		/// </summary>
		public override int getHeight()
		{
			return height_;
		}
		
		public override void setItem( global::ShopItemData in_item )
		{
			item_data_   = in_item;
			
			item_name_.text       = item_data_.title;
			item_desc_.setText( item_data_.text );
			use_time_.text        = _calculateLastTime( item_data_.end );
			peace_count_.text     = item_data_.price.ToString();
			buy_limit_.text       = item_data_.limit.ToString();
			bought_num_.text      = item_data_.bought_num.ToString();
			item_icon_.spriteId   = item_icon_.GetSpriteIdByName( item_data_.image_icon );
			
			// A limit of -1 hides num_obj_. Any other value, including 0, shows it.
			if( in_item.limit == -1 )
			{
				num_obj_.SetActive( false );
			}
			else
			{
				num_obj_.SetActive( true );
			}
		}

		protected void _select_item()
		{
			var listner = ShopMain.instance.event_listener;
			// SendMessage finds the private select_item method by its name, so renaming that
			// method breaks item selection.
			listner.gameObject.SendMessage( "select_item" , item_data_ );
		}
		
		#region 未使用　※AOTコンパイルエラー回避
		private void _adoidanceAOTCompileError()
		{
			var _list = new List< KeyValuePair<global::ShopItemData,Transform> >();
		}
		#endregion
		
		private string _calculateLastTime(long in_time)
		{
			TimeLimitCalculation time_calculation = new TimeLimitCalculation();

			var default_time = time_calculation.utc_time_default;
			// in_time is read as milliseconds from now, so 90000 gives an end time 90 seconds
			// ahead. utc_time_default is then subtracted, and the whole seconds, truncated by the
			// cast, are formatted by getTimeLimit.
			var end_time = System.DateTime.UtcNow.AddMilliseconds(in_time);
			
			var last_time  = end_time.Subtract(default_time);
			
			string  time_text = string.Empty;
			
			time_text = time_calculation.getTimeLimit( (long)last_time.TotalSeconds );
			
			return time_text;
		}
	}
}
