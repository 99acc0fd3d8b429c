/*
 * Fetches the player's parties and cards. It stores the main party index, party list and cost cap
 * on the map party, and the card list on game_data, before the base success handling runs. A short
 * loading indicator starts unless BossInfoMain.is_count is set. Failures go straight to the base
 * class.
 */
using UnityEngine;
using ellania;
using HutongGames.PlayMaker;

namespace ellania.Boss
{
	[HutongGames.PlayMaker.ActionCategory("Boss")]
	public class BossInfoPartyConnection : ellania.State.ConnectionBaseState
	{
		public override void OnEnter()
		{
			_request(
				PartyListRequest.Create());
		}

		protected override void _requestSuccess(ServerWebResponse in_response) 
		{
			PartyListResponse response = in_response as PartyListResponse;

			Singleton<BossInfoMain>.instance.party_menu.map_party.main_party_index = response.main_party;
			Singleton<BossInfoMain>.instance.party_menu.map_party.party_data_list = response.party_list;
			Singleton<BossInfoMain>.instance.party_menu.map_party.max_party_cost = response.cost_max;
			GameSystem.instance.game_data.card_list_ = response.card_list;

			base._requestSuccess(in_response);

			bool is_count = Singleton<BossInfoMain>.instance.is_count;
			if(!is_count){
				GameSystem.instance.loading.StartShortLoading();
			}
		}

		protected override void _requestFailure(ServerWebResponse in_response) 
		{
			base._requestFailure(in_response);
		}
	}
}
