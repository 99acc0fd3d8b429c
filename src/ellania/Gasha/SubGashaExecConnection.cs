/*
 * Runs a gasha draw on the server. On entry it shows the cover collider and requests the chosen
 * pack id with gasha_count; on failure the cover is hidden before the base failure handling. On
 * success it stops header and launcher updates and stores the response and ring count. It then
 * sets the sub-state to exit into a direction scene, builds the result parameter for that scene
 * and refreshes cp_num in the header.
 */
using System.IO;
using UnityEngine;
using HutongGames.PlayMaker;
using ellania.State;
using ellania.Tutorial;

namespace ellania.Gasha
{
	[ActionCategory("Gasha")]
	public class SubGashaExecConnection:ConnectionLauncherDesableState
	{
		public override void OnEnter ()
		{
			GameObject obj = Singleton<GashaMain>.instance.cover_collider;
			obj.SetActive(true);

			int id = Singleton<GashaMain>.instance.gacha_pack.id;
			int count = Singleton<GashaMain>.instance.gasha_count;

			_request(GachaExecRequest.Create(id,count,1));
		}
	
		protected override void _requestSuccess(ServerWebResponse in_response)
		{
			//ヘッダーの更新を止める
			Singleton<GashaMain>.instance.unregistLauncherEvent();
			Singleton<GashaMain>.instance.unregistHeaderEvent();

			GachaExecResponse response = in_response as GachaExecResponse;
			Singleton<GashaMain>.instance.gasha_exec_response = response;
			Singleton<GashaMain>.instance.setRingNum(response.ring_num);

			GachaPack pack = Singleton<GashaMain>.instance.gacha_pack;
			//演出へはブロック挿入しない
			Singleton<GashaMain>.instance.substate_controller.next_state = SubStateController.SubState.Exit;
			// Animation-type gasha go to AnimGashaDirection; every other type goes to
			// NormalGashaDirection.
			Singleton<GashaMain>.instance.substate_controller.next_scene = Singleton<GashaMain>.instance.gasha_type == GashaDef.GashaType.Animation ? "AnimGashaDirection" : "NormalGashaDirection";
			
			//結果シーンに渡すパラメーターを設定
			GashaResultData data = new GashaResultData();
			data.gasha_exec_response_ = Singleton<GashaMain>.instance.gasha_exec_response;
			data.gasha_pack_ = pack;
			data.gasha_type_ = Singleton<GashaMain>.instance.gasha_type;
			// The list's current scroll value and the present sub-state travel with the result
			// data as next_param.
			data.scroll_position_ = Singleton<GashaMain>.instance.gasha_list.scroll_area.Value;
			//戻る時の状態を整理（ガシャ結果メニューにいく場合はもどってこないので、結果状態はここでは無視）
			data.sub_state_ = Singleton<GashaMain>.instance.substate_controller.now_state;
			Singleton<GashaMain>.instance.substate_controller.next_param = data;

			UserData userData = GameSystem.instance.game_data.user_data;
			userData.cp_num = response.cp_num;
			ellania.Portal.HeaderController headerController = GameSystem.portal_manager._header_ctrl;
			//ゲーム内通貨：広場で使用できる通貨ひとつだけなので現在適用されているものになります
			headerController.SetStone(userData.cp_num);

			//プレゼントボックスに物がはいっていたら、ボックスにジャンプ
			if(response.is_present_box != 0)
			{
				Fsm.Event("ToBox");
			}else{
				Finish ();
			}
		}
		
		protected override void _requestFailure(ServerWebResponse in_response)
		{
			Singleton<GashaMain>.instance.cover_collider.SetActive(false);
			base._requestFailure (in_response);
		}
	}
}
