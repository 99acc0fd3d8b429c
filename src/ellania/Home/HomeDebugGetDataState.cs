/*
 * Requests base data on entry. On success it replaces the master storage's character, ability,
 * skill and evolve tables with the response's tables and finishes; failure goes to the base class.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using ellania;
using ellania.Portal;

namespace ellania.Home
{
	[ActionCategory("Home")]
	public class HomeDebugGetDataState : ellania.State.ConnectionBaseState
	{
		public HomeDebugGetDataState() {}
		
		public override void OnEnter()
		{
			_request( GetBaseDataRequest.Create( 1 ) );
		}

		protected override void _requestSuccess( ServerWebResponse in_response )
		{
			GetBaseDataResponse debug = in_response as GetBaseDataResponse;
			
			MasterStorage storage = GameSystem.master_storage;
			storage.character_	= debug.character_base;
			storage.ability_	= debug.ability_base;
			storage.skill_		= debug.skill_base;
			storage.evolve_		= debug.evolve_base;
						
			Finish();
		}

	}
}
