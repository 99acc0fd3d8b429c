/*
 * Hides all four battle piece pages, then shows the GameObject set in visible_page_; because it is
 * shown last, visible_page_ can be one of the four and still end up active.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania
{
	namespace BattlePiece
	{
		/// <summary>
		/// ページ表示切替（一括切替用）.
		/// </summary>
		[ActionCategory("Party")]
		public class PieceDisplayChangeAction : FsmStateAction
		{
			public GameObject visible_page_;
			public override void OnEnter()
			{
				BattlePieceTop top = BattlePieceMain.instance.battle_piece_top;
				top.piece_equip.gameObject.SetActive( false );
				top.piece_list.gameObject.SetActive( false );
				top.piece_training.gameObject.SetActive( false );
				top.piece_production.gameObject.SetActive( false );

				visible_page_.SetActive( true );
				Finish();
			}
		}
	}
}
