/*
 * Sends the evolve request for the chosen base card and evolution id, with the launcher panel
 * disabled while it runs. On success it stores the returned card list and money and updates the
 * header. It then switches to the awakening production scene with the before and after cards. On
 * failure it re-enables the panel.
 */
using UnityEngine;

namespace ellania.Awakening
{
	[HutongGames.PlayMaker.ActionCategory("Party/Awakening")]
	public class AwakeningConnectState : ellania.State.ConnectionBaseState
	{
		public override void OnEnter()
		{
			GameSystem.portal_manager._launcher_ctrl.EnablePanel(false);

			AwakeningData data = Singleton<AwakeningMain>.instance.awakening_top.awakening_data;
			_request(CardEvolveRequest.Create(data.base_card_data.card_id,
			                                  data.select_evolve_id));
		}
		
		protected override void _requestSuccess(ServerWebResponse in_response)
		{
			CardEvolveResponse data = in_response as CardEvolveResponse;
			
			
			GameSystem game_system = GameSystem.instance;
			game_system.game_data.card_list_ = data.card_list;
			game_system.game_data.user_data.gold_num = data.money;

			GameSystem.portal_manager._header_ctrl.SetMoney(game_system.game_data.user_data.gold_num);

			ellania.AwakeningProduction.AwakeningProductionData production = new ellania.AwakeningProduction.AwakeningProductionData();
			production.before_card_data = data.before_data;
			production.after_card_data = data.after_data;

			Singleton<AwakeningMain>.instance.stopBgm();
			// The next scene is registered before setScene switches to the production scene, which
			// receives the production data as its parameter.
			GameSystem.scene_manager.setNextScene("Awakening", null);
			GameSystem.scene_manager.setScene("AwakeningProduction", production);
			base._requestSuccess(in_response);
		}
		
		protected override void _requestFailure(ServerWebResponse in_response)
		{
			GameSystem.portal_manager._launcher_ctrl.EnablePanel(true);
			base._requestFailure(in_response);
		}
	}
}
