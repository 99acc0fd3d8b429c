/*
 * Builds the piece list page. It pushes "List" onto the page history and deep-copies every piece
 * from BattlePieceTop into new rows. Each row is flagged as equipped when its id appears in
 * equip_list. Then it creates the list items, plays the list animation, and slides in the count of
 * owned pieces against the user's maximum.
 */
using UnityEngine;
using System.Collections.Generic;
using HutongGames.PlayMaker;
using ellania.CardList;
namespace ellania
{
	namespace BattlePiece
	{
		/// <summary>
		/// 戦闘装備のリスト作る状態.
		/// </summary>
		[ActionCategory("Party")]
		public class PieceListCreateState : FsmStateAction
		{
			public override void OnEnter()
			{
				BattlePieceTop top = BattlePieceMain.instance.battle_piece_top;
				BattlePieceMain main = BattlePieceMain.instance;
				top.undo_manager.setPageName( "List" );

				// 戦闘力を集約から分離するための処理
				List<BattlePieceCustomData> work_list = new List<BattlePieceCustomData>();
				foreach( BattlePieceCustomData data in top.battle_piece_list ){
					BattlePieceCustomData next_data = new BattlePieceCustomData();
					next_data.base_ = new BattlepieceData();
					next_data.base_.battlepiece_id = data.base_.battlepiece_id;
					next_data.base_.base_id = data.base_.base_id;
					next_data.base_.level = data.base_.level;
					next_data.base_.next_exp = data.base_.next_exp;
					next_data.base_.exp = data.base_.exp;
					next_data.base_.is_lock = data.base_.is_lock;
					// param is copied element by element, so edits to list rows do not reach
					// BattlePieceTop's data.
					next_data.base_.param = new int[data.base_.param.Length];
					for( int i = 0; i < data.base_.param.Length; i++ ){
						next_data.base_.param[i] = data.base_.param[i];
					}
					// Array.IndexOf returns -1 when the id is absent; id 12 with equip_list {5,
					// 12, 0, 0, 0} gives 1, so the row is marked equipped.
					next_data.is_equip = System.Array.IndexOf( top.equip_list, data.base_.battlepiece_id ) >= 0;
					work_list.Add( next_data );
				}
				top.piece_list.createItemList( work_list );

                top.piece_list.move_animation.play();
				
				main.card_list_counter.setCardListCounter(top.piece_list.item_list.Count,GameSystem.instance.game_data.user_data.battlepiece_max);
               
                main.card_list_counter.setCardListCounterPosition(CardListCounter.CardListCounterPoint.kIn);
				
				Finish();
			}
		}
	}
}
