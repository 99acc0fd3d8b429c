/*
 * Plain data classes with no behavior: a purchase entry record, a serializable item record,
 * wrappers that each hold one list, message or error enum value, and a pair of year and month
 * strings.
 */
using System;
using UnityEngine;

namespace ellania.Shop
{
	public class MariaPeaceData
	{
		public int shopitem_id;
		public int peace_num;
		public int peace_maney;
		public int bonus_num;
		public int state;
		public int type;
	}

	[Serializable]
	public class ShopItemData
	{
		public int    	item_id_;
		public string 	item_title_   = string.Empty;
		public int 		type_;
		public int		param_;	
		public int		buy_num_;
		public int		necessary_num_;
	}
	
	public class ShopListType
	{
		public ShopList shop_type_;
	}
	
	public class ShopPopUpMessage
	{
		public MessageList popup_type;
	}
	
	public class ShopPopUpErrorMessage
	{
		public ErrorMessageList error_type;
	}

	public class AgeAuthData
	{
		public string year_data_  = string.Empty;
		public string mouth_data_ = string.Empty;
	}
}
