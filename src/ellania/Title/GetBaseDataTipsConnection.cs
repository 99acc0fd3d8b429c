/*
 * PlayMaker action that requests base data with argument 4 and, on success, stores the response's
 * tips_base array in GameSystem.master_storage, then finishes.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using MiniJSON;

using ellania.State;
using ellania;

namespace ellania.Title
{
	[ActionCategory("Title")]
	public class GetBaseDataTipsConnection : ConnectionBaseState
	{

		public override void OnEnter()
		{
			_request(GetBaseDataRequest.Create(4));
		}
	
		protected override void _requestSuccess(ServerWebResponse in_response)
		{
			GetBaseDataResponse response = in_response as GetBaseDataResponse;

			MasterStorage master_storage = GameSystem.master_storage;
			TipsBase[] tips = response.tips_base;
			master_storage.tips_ = tips;

			Finish();
		}

	}
}
