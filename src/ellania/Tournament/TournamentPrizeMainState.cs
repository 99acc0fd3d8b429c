/*
 * Enables the prize screen's back button collider and launcher panel while its main state is
 * active, and disables both again on exit.
 */
using UnityEngine;


namespace ellania.Tournament {
	[HutongGames.PlayMaker.ActionCategory("Tournament")]
	public class TournamentPrizeMainState : HutongGames.PlayMaker.FsmStateAction
	{
		public override void OnEnter ()
		{
			Singleton<TournamentPrizeMain>.instance.back_button_collider2d.enabled = true;
			GameSystem.portal_manager._launcher_ctrl.EnablePanel(true);
		}
		
		public override void OnExit ()
		{
			Singleton<TournamentPrizeMain>.instance.back_button_collider2d.enabled = false;
			GameSystem.portal_manager._launcher_ctrl.EnablePanel(false);
		}
	}

}
