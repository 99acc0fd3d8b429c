/*
 * PlayMaker action that requests base data with argument 6 and, on success, stores the response's
 * ability_base array in GameSystem.master_storage, then finishes.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using MiniJSON;
using ellania;

using ellania.State;

namespace ellania.Title
{
	[ActionCategory("Title")]
	public class GetBaseDataAbilityConnection : ConnectionBaseState
	{

		public override void OnEnter()
		{
			_request(GetBaseDataRequest.Create(6));
		}
	
		protected override void _requestSuccess(ServerWebResponse in_response)
		{
			GetBaseDataResponse response = in_response as GetBaseDataResponse;

			MasterStorage master_storage = GameSystem.master_storage;
			AbilityBase[] ability = response.ability_base;
			master_storage.ability_ = ability;

			Finish();
		}

	}
}
