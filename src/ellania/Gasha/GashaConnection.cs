/*
 * Sends the gasha request when the state is entered. On success it stores the response in
 * GashaMain and passes its coin_normal_num to setGashaPoint and its ring count to setRingNum. It
 * then copies cp_num into the user data and the header stone display before finishing.
 */
using System.IO;
using UnityEngine;
using HutongGames.PlayMaker;
using ellania.State;

namespace ellania.Gasha
{
	[ActionCategory("Gasha")]
	public class GashaConnection:ConnectionLauncherDesableState
	{
		public override void OnEnter ()
		{
			_request(GachaRequest.Create());
		}
		
		protected override void _requestSuccess(ServerWebResponse in_response)
		{
			GachaResponse response = in_response as GachaResponse;
			Singleton<GashaMain>.instance.gacha_response = response;
			Singleton<GashaMain>.instance.setGashaPoint(response.coin_normal_num);
			Singleton<GashaMain>.instance.setRingNum(response.ring_num);
			
			UserData userData = GameSystem.instance.game_data.user_data;
			userData.cp_num = response.cp_num;
			ellania.Portal.HeaderController headerController = GameSystem.portal_manager._header_ctrl;
			//ゲーム内通貨：広場で使用できる通貨ひとつだけなので現在適用されているものになります
			headerController.SetStone(userData.cp_num);

			Finish ();
		}
	}
}
