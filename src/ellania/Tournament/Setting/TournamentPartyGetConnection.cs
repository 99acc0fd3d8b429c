/*
 * State that fetches the tournament party from the server, then stores the party, the cost cap and
 * the card list before finishing.
 */
using UnityEngine;
using ellania.State;

namespace ellania.Tournament.Setting
{
	[HutongGames.PlayMaker.ActionCategoryAttribute("Tournament.Setting")]
	public class TournamentPartyGetConnection : ConnectionLauncherDesableState
	{
		public override void OnEnter()
		{
			_request(TournamentPartyGetRequest.Create());
		}

		protected override void _requestSuccess(ServerWebResponse in_response)
		{
			TournamentPartyGetResponse response = in_response as TournamentPartyGetResponse;
			
			Singleton<SettingMain>.instance.party_data	= response.party;
			Singleton<SettingMain>.instance.cost_max	= response.cost_max;
			
			GameSystem.instance.game_data.card_list_ = response.card_list;

			// Member ids of 0 are rewritten to -1, in the same way the init state treats party
			// data from the scene parameter.
			for (int i = 0; i < Singleton<SettingMain>.instance.party_data.member.Length; ++i)
			{
				if (Singleton<SettingMain>.instance.party_data.member[i] == 0)
				{
					Singleton<SettingMain>.instance.party_data.member[i] = -1L;
				}
			}
			
			base.Finish();
		}
	}
}
