/*
 * Plays the equip page's move animation in reverse on enter and finishes the state once the
 * animation reports that it has ended.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania
{
	namespace BattlePiece
	{
		/// <summary>
        /// 戦闘装備ページのアウトモーション中.
        /// </summary>
		[ActionCategory("Party")]
		public class PieceEquipOutState : FsmStateAction
		{
            private BattlePieceEquip    equip_;
			
			public override void OnEnter()
            {
                equip_  = BattlePieceMain.instance.battle_piece_top.piece_equip;

                equip_.move_animation.reverse();
			}
			
			public override void OnUpdate ()
			{
				// モーションを待機
				if (equip_.move_animation.isEnd ()) {
					Finish ();
				}
			}
		}
	}
}
