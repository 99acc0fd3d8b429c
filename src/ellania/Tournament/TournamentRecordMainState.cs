/*
 * FSM action for the record screen's main state. On entry it enables the back button collider and
 * shows the portal launcher; on exit it disables both. Back presses and launcher use are therefore
 * accepted only while this state is active.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using ellania.Portal;

namespace ellania.Tournament
{
    //-- Class --//

    /// <summary>
    /// トーナメント対戦記録のメインプロセス
    /// </summary>
    [ActionCategory( "Tournament" )]
	public class TournamentRecordMainState : FsmStateAction
	{
		
		//-- Method --//
		
		/// <summary>
		/// ステートスタート
		/// </summary>
		public override void OnEnter()
		{
            Singleton<TournamentRecordMain>.instance.back_button_collider2d.enabled = true;
			GameSystem.portal_manager._launcher_ctrl.EnablePanel( true );
		}
		
		
		/// <summary>
		/// ステートを抜ける
		/// </summary>
		public override void OnExit()
		{
            Singleton<TournamentRecordMain>.instance.back_button_collider2d.enabled = false;
		GameSystem.portal_manager._launcher_ctrl.EnablePanel( false );
		}
	}

}
