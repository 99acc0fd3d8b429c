/*
 * Sends the current equipment and lock state to the server and reloads the piece list from the
 * reply. OnEnter collects the ids of pieces whose is_lock is 1 and sends them with the equip list.
 * On success, the list page's rows are deleted, BattlePieceTop's data is rebuilt from the
 * response, the lock change flags are cleared, and the state finishes.
 */
using UnityEngine;
using System.Collections.Generic;
using HutongGames.PlayMaker;
using ellania.State;

namespace ellania
{
	namespace BattlePiece
	{
		/// <summary>
		/// 戦闘装備ページで装備の入れ替えを行う通信ステート.
		/// </summary>
		[ActionCategory("Party")]
		public class PieceChangeConnectState : ConnectionLauncherDesableState
		{
			public override void OnEnter()
			{
				// 装備一覧とロックリスト取得.
				BattlePieceTop top = BattlePieceMain.instance.battle_piece_top;
                List<long> lock_list = new List<long>();
                foreach (BattlePieceCustomData data in top.battle_piece_list)
                {
					if( data.base_.is_lock == 1 ){
						lock_list.Add( data.base_.battlepiece_id );
					}
                }
                long[] work_lock_list = lock_list.ToArray();
				UserBattlepieceRequest request = UserBattlepieceRequest.Create( top.equip_list, work_lock_list );
				_request( request );
			}

			protected override void _requestSuccess( ServerWebResponse in_response )
			{
				UserBattlepieceResponse response = in_response as UserBattlepieceResponse;

				// リストの更新を行う.
				BattlePieceTop battle_top = BattlePieceMain.instance.battle_piece_top;
				battle_top.piece_list.deleteItemList();
				battle_top.setBattlePiece( response.battlepiece_list );
				battle_top.setOffLockDiffFlg();

				Finish ();
			}
		}
	}
}
