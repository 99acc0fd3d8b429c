/*
 * Concrete list of shop item rows; all of its list behavior comes from BaseList.
 */
using UnityEngine;

namespace ellania.Shop
{
	public class ShopList_Item : BaseList<global::ShopItemData>
	{
	}
}
