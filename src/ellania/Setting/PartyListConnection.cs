/*
 * Fetches the party list from the server on entry. On success it copies the main party index, the
 * parties and the cost cap into SettingMain, and the card list and parties into the shared game
 * data, then finishes.
 */
using HutongGames.PlayMaker;
using ellania.State;
using UnityEngine;

namespace ellania.Setting
{
	[ActionCategory( "Setting" )]
	public class PartyListConnection : ConnectionLauncherDesableState
	{
		public override void OnEnter()
		{
			_request( PartyListRequest.Create() );
		}

		protected override void _requestSuccess( ServerWebResponse in_response )
		{
			PartyListResponse response = in_response as PartyListResponse;

			Singleton<SettingMain>.instance.main_party_index = response.main_party;
			Singleton<SettingMain>.instance.party_data = response.party_list;
			Singleton<SettingMain>.instance.cost_max = response.cost_max;
			
			GameSystem.instance.game_data.card_list_ = response.card_list;
			GameSystem.instance.game_data.party_ = response.party_list;
			
			Finish();
		}
	}
}
