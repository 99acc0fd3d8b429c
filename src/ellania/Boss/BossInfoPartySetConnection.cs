/*
 * Saves all party compositions to the server in one request, together with the main party index.
 * For each of parties 0 through 4 it sends the leader index and six member ids. Success and
 * failure both go to the base class handling.
 */
using UnityEngine;
using ellania;
using HutongGames.PlayMaker;

namespace ellania.Boss
{
	[HutongGames.PlayMaker.ActionCategory("Boss")]
	public class BossInfoPartySetConnection : ellania.State.ConnectionBaseState
	{
		public override void OnEnter()
		{
			Map.MapParty map_party_ = Singleton<BossInfoMain>.instance.party_menu.map_party;

			int index = map_party_.main_party_index;
			PartyData[] party_data = map_party_.party_data_list;

			// party_data_list needs at least five entries, each with at least six members, or the
			// indexing throws before any request is sent. Slots are sent with whatever id they
			// hold, including the 0-or-less values other states here treat as empty.
			PartySetRequest request = PartySetRequest.Create(
				index,
				party_data[0].leader_index,
				party_data[0].member[0],
				party_data[0].member[1],
				party_data[0].member[2],
				party_data[0].member[3],
				party_data[0].member[4],
				party_data[0].member[5],
				party_data[1].leader_index,
				party_data[1].member[0],
				party_data[1].member[1],
				party_data[1].member[2],
				party_data[1].member[3],
				party_data[1].member[4],
				party_data[1].member[5],
				party_data[2].leader_index,
				party_data[2].member[0],
				party_data[2].member[1],
				party_data[2].member[2],
				party_data[2].member[3],
				party_data[2].member[4],
				party_data[2].member[5],
				party_data[3].leader_index,
				party_data[3].member[0],
				party_data[3].member[1],
				party_data[3].member[2],
				party_data[3].member[3],
				party_data[3].member[4],
				party_data[3].member[5],
				party_data[4].leader_index,
				party_data[4].member[0],
				party_data[4].member[1],
				party_data[4].member[2],
				party_data[4].member[3],
				party_data[4].member[4],
				party_data[4].member[5]);

			_request(request);
		}

		protected override void _requestSuccess(ServerWebResponse in_response) 
		{
			base._requestSuccess(in_response);
		}
		
		protected override void _requestFailure(ServerWebResponse in_response) 
		{
			base._requestFailure(in_response);
		}
	}
}
