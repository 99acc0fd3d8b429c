/*
 * Sends lock changes to the server when BattlePieceTop reports that lock states differ from the
 * server. The request carries the equip list and the ids of every piece whose is_lock is 1. When
 * the request succeeds, the flag is cleared. When nothing changed, the state finishes at once with
 * no request. The guard collider is switched on at enter and is not switched off here.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ellania.BattlePiece
{
	[HutongGames.PlayMaker.ActionCategory("Party")]
	public class PieceMainConnectState : ellania.State.ConnectionLauncherDesableState
	{
		public GameObject guard_collider_;

		public override void OnEnter()
		{
			guard_collider_.SetActive( true );
			BattlePieceTop piece_top = Singleton<BattlePieceMain>.instance.battle_piece_top;
			if( piece_top.getLockDiffFlg() )
			{
				// Marks that a request is in flight; _requestSuccess clears it.
				Singleton<BattlePieceMain>.instance.connecting_flg = true;

				var unlock_list = new List<long>();
				foreach( var data in piece_top.battle_piece_list )
				{
					// Only pieces with is_lock exactly 1 are collected, and their ids become the
					// second argument of the request.
					if( data.base_.is_lock == 1 )
					{
						unlock_list.Add( data.base_.battlepiece_id );
					}
				}

				long[] unlock_ary = unlock_list.ToArray();
				_request( UserBattlepieceRequest.Create( piece_top.equip_list, unlock_ary ) );
			}
			else
			{
				Finish();
			}
		}

		protected override void _requestSuccess( ServerWebResponse in_response )
		{
			Singleton<BattlePieceMain>.instance.connecting_flg = false;
			BattlePieceTop piece_top = Singleton<BattlePieceMain>.instance.battle_piece_top;
			piece_top.setOffLockDiffFlg();

			Finish();
		}
	}

}  // namespace ellania.BattlePiece
