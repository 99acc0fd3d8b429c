/*
 * Loads the player's piece data from the server into BattlePieceTop: the pieces, the equip list,
 * the material list and the campaign type. It then clears the lock-difference flag, because the
 * local state now matches the server.
 */
using UnityEngine;

namespace ellania.BattlePiece
{
	[HutongGames.PlayMaker.ActionCategory("Party")]
	public class PieceMainGetPieceState : ellania.State.ConnectionLauncherDesableState
	{
		public override void OnEnter()
		{
			_request( BattlepieceListRequest.Create() );
		}

		protected override void _requestSuccess( ServerWebResponse in_response )
		{
			BattlepieceListResponse battlepiece_list_response = in_response as BattlepieceListResponse;

			BattlePieceTop battle_piece_top = Singleton<BattlePieceMain>.instance.battle_piece_top;
			battle_piece_top.setBattlePiece( battlepiece_list_response.battlepiece_list );

			int length = battlepiece_list_response.equip_list.Length;
			// Copies element by element into the existing arrays, so a local slot past the
			// response length keeps its previous value.
			for( int i = 0; i < length; i++ )
			{
				battle_piece_top.equip_list[i] = battlepiece_list_response.equip_list[i];
			}

			length = battlepiece_list_response.material_list.Length;
			for( int i = 0; i < length; i++ )
			{
				battle_piece_top.piece_material_list[i] = battlepiece_list_response.material_list[i];
			}

			battle_piece_top.campaign_type = battlepiece_list_response.campaign_type;
			// Cleared so that PieceMainConnectState does not send these freshly loaded locks back
			// to the server.
			battle_piece_top.setOffLockDiffFlg();

			Finish();
		}
	}

}  // namespace ellania.BattlePiece
