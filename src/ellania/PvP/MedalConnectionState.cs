/*
 * Fetches the medal shop lineup when the state is entered. On success it sorts the entries into
 * the character, ability and other tabs, rebuilds the three lists on PvPMain and shows the owned
 * medal count. The base class sends the request through _request, and its success handling is
 * called last.
 */
using HutongGames.PlayMaker;
using UnityEngine;
using System.Collections.Generic;
using ellania.State;

namespace ellania.PvP {
[ActionCategory("PvP")]
// メダルショップデータ取得通信
public class MedalConnectionState : ConnectionLauncherDesableState
{
	private PvPMain pvp_main_;
	public GameObject active_object_;
	public override void OnEnter()
	{
		// The PvPMain instance is cached here for the response handler, which runs later.
		pvp_main_ = Singleton<PvPMain>.instance;
		_request(PvpMedalShopRequest.Create());
	}

	protected override void _requestSuccess(ServerWebResponse in_response)
	{
		PvpMedalShopResponse response = in_response as PvpMedalShopResponse;

		// 交換可能なものを各リストに格納
		MedalShopLineupData data;
		List<MedalCharaData> chara_list = new List<MedalCharaData>();
		List<MedalAbilityData> ability_list = new List<MedalAbilityData>();
		List<MedalOtherData> other_list = new List<MedalOtherData>();

		for (int i = 0; i < response.list.Length; i++)
		{
			data = response.list[i];

			// tab_type 0, 1 and 2 select the character, ability and other lists. Entries with any
			// other value are dropped.
			switch (data.tab_type)
			{
			case 0:
				// Fields are copied into a tab-specific subtype so that each list gets its own
				// element type for its generic list and row classes.
				MedalCharaData add_chara = new MedalCharaData();
				add_chara.medal_shop_id = data.medal_shop_id;
				add_chara.remain_count = data.remain_count;
				add_chara.title = data.title;
				add_chara.sales_msg = data.sales_msg;
				add_chara.pvp_rank = data.pvp_rank;
				add_chara.price = data.price;
				add_chara.prize_list = data.prize_list;
				chara_list.Add(add_chara);
				break;
				
			case 1:
				MedalAbilityData add_ability = new MedalAbilityData();
				add_ability.medal_shop_id = data.medal_shop_id;
				add_ability.remain_count = data.remain_count;
				add_ability.title = data.title;
				add_ability.sales_msg = data.sales_msg;
				add_ability.pvp_rank = data.pvp_rank;
				add_ability.price = data.price;
				add_ability.prize_list = data.prize_list;
				ability_list.Add(add_ability);
				break;
				
			case 2:
				MedalOtherData add_other = new MedalOtherData();
				add_other.medal_shop_id = data.medal_shop_id;
				add_other.remain_count = data.remain_count;
				add_other.title = data.title;
				add_other.sales_msg = data.sales_msg;
				add_other.pvp_rank = data.pvp_rank;
				add_other.price = data.price;
				add_other.prize_list = data.prize_list;
				other_list.Add(add_other);
				break;
			}
		}

		// 表示してないといけない
		active_object_.SetActive(true);

		// The existing medal lists are deleted before the three new ones are created from this
		// response.
		pvp_main_.DeleteMedalList();
		pvp_main_.CreateMedalCharaList(chara_list);
		pvp_main_.CreateMedalAbilityList(ability_list);
		pvp_main_.CreateMedalOtherList(other_list);

		pvp_main_.medal_coin_num_.text = response.medal_num.ToString();
		
		// This is called only after the lists and the medal count are in place.
		base._requestSuccess(in_response);
	}

	protected override void _requestFailure(ServerWebResponse in_response)
	{
		base._requestFailure(in_response);
	}
}

}
