/*
 * Sends the combine request for the piece being trained, with three item-type values. On success
 * it writes back the gold, the piece's new stats and the three material counts. It also stores
 * before and after gauge snapshots for the production animation. The guard collider blocks input
 * from the request until success or failure.
 */
using UnityEngine;

namespace ellania.BattlePiece
{
	[HutongGames.PlayMaker.ActionCategory("Party")]
	public class PieceTrainingConnectState : ellania.State.ConnectionLauncherDesableState
	{
		public override void OnEnter()
		{
			BattlePieceTop battle_piece_top = Singleton<BattlePieceMain>.instance.battle_piece_top;
			Singleton<BattlePieceMain>.instance.guard_collider.SetActive( true );

			// item_type_list must hold at least three entries; indices 0 to 2 are sent.
			_request(BattlepieceCombineCompleteRequest.Create( 
				battle_piece_top.training_piece_data.instance_id,
				battle_piece_top.training_piece_data.item_type_list[0],
				battle_piece_top.training_piece_data.item_type_list[1],
				battle_piece_top.training_piece_data.item_type_list[2] ));
		}

		protected override void _requestSuccess( ServerWebResponse in_response )
		{
			BattlepieceCombineCompleteResponse response = in_response as BattlepieceCombineCompleteResponse;
			BattlePieceTop battle_piece_top = Singleton<BattlePieceMain>.instance.battle_piece_top;

			// After success the selection is reset to three zeros.
			battle_piece_top.training_piece_data.item_type_list = new int[3];
			GameSystem.instance.game_data.user_data.gold_num = response.money;
			// The header's money display is refreshed from the new gold value.
			GameSystem.portal_manager._header_ctrl.SetMoney( GameSystem.instance.game_data.user_data.gold_num );

			// The cached piece is looked up by the id in the response and updated in place.
			BattlepieceData data = battle_piece_top.getBattlePiece( response.after.battlepiece_id );
			data.base_id = response.after.base_id;
			data.level = response.after.level;
			data.exp = response.after.exp;
			data.next_exp = response.after.next_exp;
			// params are reallocated to the response length before copying. Example: 4 params
			// gives new int[4] and copies indices 0 to 3; an empty response leaves length at 0 and
			// skips the loop.
			data.param = new int[response.after.param.Length];
			int length = 0;
			if( data.param.Length > 0 )
			{
				length = data.param.Length;
			}
			for( int i = 0; i < length; i++ )
			{
				data.param[i] = response.after.param[i];
			}

			// Material slots 0, 1 and 2 take the s, m and l counts from the response, in that
			// order.
			battle_piece_top.piece_material_list[0].material_num = response.material_s_num;
			battle_piece_top.piece_material_list[1].material_num = response.material_m_num;
			battle_piece_top.piece_material_list[2].material_num = response.material_l_num;

			// These before and after snapshots drive PieceProductionState's experience animation.
			battle_piece_top.training_before_data = new ExpGaugeData();
			battle_piece_top.training_before_data.level = response.before.level;
			battle_piece_top.training_before_data.exp = response.before.exp;
			battle_piece_top.training_before_data.next_exp = response.before.next_exp;

			battle_piece_top.training_after_data = new ExpGaugeData();
			battle_piece_top.training_after_data.level = response.after.level;
			battle_piece_top.training_after_data.exp = response.after.exp;
			battle_piece_top.training_after_data.next_exp = response.after.next_exp;

			Singleton<BattlePieceMain>.instance.guard_collider.SetActive( false );
			Finish();
		}

		/// <summary>
		/// On failure, input is released first and the rest is left to the base handler.
		/// </summary>
		protected override void _requestFailure( ServerWebResponse in_response )
		{
			Singleton<BattlePieceMain>.instance.guard_collider.SetActive( false );
			base._requestFailure(in_response);
		}
	}

}  // namespace ellania.BattlePiece
