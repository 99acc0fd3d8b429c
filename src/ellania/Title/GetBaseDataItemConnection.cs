/*
 * PlayMaker action that requests base data with argument 2 and, on success, stores the response's
 * item_base array in GameSystem.master_storage, then finishes.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using MiniJSON;
using ellania;


using ellania.State;

namespace ellania.Title
{
	[ActionCategory("Title")]
	public class GetBaseDataItemConnection : ConnectionBaseState
	{
		public override void OnEnter()
		{
			_request(GetBaseDataRequest.Create(2));
		}
	
		protected override void _requestSuccess(ServerWebResponse in_response)
		{
			GetBaseDataResponse response = in_response as GetBaseDataResponse;

			MasterStorage master_storage = GameSystem.master_storage;
			ItemBase[] item = response.item_base;
			master_storage.item_ = item;

			Finish();
		}
	}
}
