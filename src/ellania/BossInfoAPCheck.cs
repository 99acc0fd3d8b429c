/*
 * Compares the AP cost stored in the boss cache with the current AP shown in the portal header,
 * and raises a recovery event when the player has too little.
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
	public class BossInfoAPCheck : ConnectionBaseState  {
		public override void OnEnter()
		{
			int ap = GameSystem.instance.game_data.boss_cache_data_.ap;
            int portal_ap = GameSystem.portal_manager._header_ctrl._ap._ap_current;
			// Equal AP counts as enough. Only a cost strictly above current AP raises APRecovery,
			// and the return skips Finish.
			if( ap > portal_ap ){
				Fsm.Event("APRecovery");
				return;
			}
			Finish();
		}

	}
}
}
