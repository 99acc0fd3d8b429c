/*
 * Login bonus row type used for login_bonus_only_list_; setItem only forwards to LoginBonusItem,
 * so it shows the same content.
 */
using UnityEngine;

namespace ellania.Home
{
	public class LoginBonusOnlyItem : LoginBonusItem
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
