/*
 * PlayMaker action that requests base data with argument 3 and, on success, stores the response's
 * battlepiece_base array as master_storage.battle_piece_, then finishes the state.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using MiniJSON;

using ellania.State;
using ellania;

namespace ellania.Title
{
	[ActionCategory("Title")]
	public class GetBaseDataBattlepieceConnection : ConnectionBaseState
	{

		public override void OnEnter()
		{
			_request(GetBaseDataRequest.Create(3));
		}
	
		protected override void _requestSuccess(ServerWebResponse in_response)
		{
			GetBaseDataResponse response = in_response as GetBaseDataResponse;

			MasterStorage master_storage = GameSystem.master_storage;
			BattlepieceBase[] battle_piece = response.battlepiece_base;
			master_storage.battle_piece_ = battle_piece;

			Finish();
		}
	}
}
