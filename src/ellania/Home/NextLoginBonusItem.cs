/*
 * Next-day login bonus row with only the base name and count, no icon or description; setItem just
 * forwards to the base.
 */
using UnityEngine;

namespace ellania.Home
{
	public class NextLoginBonusItem : LoginBonusItemBase
	{
		//=========================================================================
        // アクセス関数.
        //=========================================================================
		public override void setItem(PrizeData in_item) {
			var item_data = in_item;
			base.setItem(item_data);
		}
	}
}
