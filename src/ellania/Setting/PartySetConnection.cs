/*
 * Sends every party held by SettingMain to the server and updates the cached leader character id.
 * On entry it raises the guard collider and hides the launcher panel. It builds one request from
 * the main party index plus the leader index and six member ids of each of parties 0 to 4, then
 * fires it. The action finishes only when the request succeeds.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using ellania.State;

namespace ellania.Setting
{
	[ActionCategory( "Setting" )]
	public class PartySetConnection : ConnectionBaseState
	{
		public override void OnEnter()
		{
			Singleton<SettingMain>.instance.guard_collider.SetActive( true );
			
			GameSystem.portal_manager._launcher_ctrl.EnablePanel(false);
			
			PartyData[] party_data = Singleton<SettingMain>.instance.party_data;
			// party_data must hold at least five parties with at least six members each, or the
			// indexing here throws.
			PartySetRequest request = PartySetRequest.Create(
				Singleton<SettingMain>.instance.main_party_index,
				
				party_data[ 0 ].leader_index ,
				party_data[ 0 ].member[ 0 ],
				party_data[ 0 ].member[ 1 ],
				party_data[ 0 ].member[ 2 ],
				party_data[ 0 ].member[ 3 ],
				party_data[ 0 ].member[ 4 ],
				party_data[ 0 ].member[ 5 ] ,

				party_data[ 1 ].leader_index,
				party_data[ 1 ].member[ 0 ],
				party_data[ 1 ].member[ 1 ],
				party_data[ 1 ].member[ 2 ],
				party_data[ 1 ].member[ 3 ],
				party_data[ 1 ].member[ 4 ],
				party_data[ 1 ].member[ 5 ] ,

				party_data[ 2 ].leader_index,
				party_data[ 2 ].member[ 0 ],
				party_data[ 2 ].member[ 1 ],
				party_data[ 2 ].member[ 2 ],
				party_data[ 2 ].member[ 3 ],
				party_data[ 2 ].member[ 4 ],
				party_data[ 2 ].member[ 5 ],

				party_data[ 3 ].leader_index,
				party_data[ 3 ].member[ 0 ],
				party_data[ 3 ].member[ 1 ],
				party_data[ 3 ].member[ 2 ],
				party_data[ 3 ].member[ 3 ],
				party_data[ 3 ].member[ 4 ],
				party_data[ 3 ].member[ 5 ],

				party_data[ 4 ].leader_index,
				party_data[ 4 ].member[ 0 ],
				party_data[ 4 ].member[ 1 ],
				party_data[ 4 ].member[ 2 ],
				party_data[ 4 ].member[ 3 ],
				party_data[ 4 ].member[ 4 ],
				party_data[ 4 ].member[ 5 ]
				);

				_request( request );
				
				// This runs right after the request is issued and uses only local data; if the
				// leader's card is not found, the cached leader id stays as it was.
				int cur_party=Singleton<SettingMain>.instance.main_party_index;
				long c_id=party_data[cur_party].member[party_data[cur_party].leader_index];
				
				CardData _cardData= GameSystem.instance.game_data.getCard(c_id);
				if(_cardData!=null){
				GameSystem.instance.game_data.party_leader_character_id_=_cardData.base_id;
				}
		}
		
		
		
		protected override void _requestSuccess( ServerWebResponse in_response )
		{
			
			Finish();
		}
	}
}
