/*
 * Turns off list lock mode, slides the card counter out and reverses the list animation; when the
 * animation ends, the state finishes and deletes the list rows.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania
{
	namespace BattlePiece
	{
		/// <summary>
		/// 戦闘装備のリスト削除中.
		/// </summary>
		[ActionCategory("Party")]
		public class PieceListOutState : FsmStateAction
		{
            private BattlePieceList     list_;
			
			public override void OnEnter()
			{
				BattlePieceMain.instance.battle_piece_top.piece_list.changeLockMode(false);
				BattlePieceMain.instance.card_list_counter.setCardListCounterPosition(global::ellania.CardList.CardListCounter.CardListCounterPoint.kOut);

				list_	= BattlePieceMain.instance.battle_piece_top.piece_list;

				list_.move_animation.reverse();
			}

			public override void OnUpdate ()
			{
				// モーションを待機
				if (list_.move_animation.isEnd()) {
					// Rows are deleted only after the reverse animation ends, so they stay visible
					// while sliding out; Finish is called first, but the deletion still runs in
					// this call.
					Finish ();
					BattlePieceTop top = BattlePieceMain.instance.battle_piece_top;
					top.piece_list.deleteItemList();
				}
			}
		}
	}
}
