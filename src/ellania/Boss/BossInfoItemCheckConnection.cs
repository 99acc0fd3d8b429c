/*
 * Fetches the player's item list and counts the entries whose item_id equals 4. It stores that
 * count on BossInfoMain and turns the party menu's item button info on when the count is above
 * zero and off otherwise. Finish runs only on success; failures go to the base class handling.
 */
using HutongGames.PlayMaker;
using UnityEngine;
using ellania;
using ellania.State;

namespace ellania.Boss
{
	[HutongGames.PlayMaker.ActionCategory("Boss")]
	public class BossInfoItemCheckConnection : ConnectionBaseState
	{
		public override void OnEnter()
		{
			_request(ItemListRequest.Create());
		}

		protected override void _requestSuccess(ServerWebResponse in_response)
		{
			int item_count = 0;
			ItemListResponse response = in_response as ItemListResponse;
			foreach(ItemData data in response.item_list)
			{
				if(data.item_id == 4)
				{
					item_count++;
				}
			}
			Singleton<BossInfoMain>.instance.item_count = item_count;

			if(Singleton<BossInfoMain>.instance.item_count > 0)
			{
				Singleton<BossInfoMain>.instance.party_menu.button_item.setItemInfo(true);
			}
			else
			{
				Singleton<BossInfoMain>.instance.party_menu.button_item.setItemInfo(false);
			}
			Finish();
		}
	}
}
