/*
 * Swaps the party menu's battle and item buttons according to BossInfoMain.is_count. It then
 * either finishes or sends ItemCheck to the main FSM.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using ellania.State;

//---------------------------------
//! @breaf ボスシステムメインフロー
//---------------------------------

namespace ellania{
namespace Boss {
	[ActionCategory( "Boss" )]
	public class BossInfoBattleCheck : ConnectionBaseState  {
		public override void OnEnter()
		{
			// The true default is overwritten at once by is_count.
			bool is_battle = true;
			is_battle = Singleton<BossInfoMain>.instance.is_count;
			if( is_battle ){
				Singleton<BossInfoMain>.instance.party_menu.button_battle.SetActive(true);
				Singleton<BossInfoMain>.instance.party_menu.button_item.SetActive(false);
				Finish ();
			}else{
				Singleton<BossInfoMain>.instance.party_menu.button_battle.SetActive(false);
				Singleton<BossInfoMain>.instance.party_menu.button_item.SetActive(true);
				// This branch does not call Finish. The flow continues through the ItemCheck event
				// on main_fsm instead.
				Singleton<BossInfoMain>.instance.main_fsm.SendEvent("ItemCheck");
			}
		}

	}
}
}
