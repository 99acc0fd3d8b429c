/*
 * Handles a failed ranking connection. On entry it hides the launcher panel if there is one and
 * opens a popup with a fixed message and one OK button. Pressing OK plays the select sound through
 * TournamentRank and finishes the state, and OnExit shows the launcher panel again.
 */
using System.Collections.Generic;
using UnityEngine;
using ellania.Menu;

namespace ellania.Tournament
{
	[HutongGames.PlayMaker.ActionCategory("Tournament")]
	public class TournamentRankingConnectErrorState : HutongGames.PlayMaker.FsmStateAction
	{

		private TournamentRank rank_main_ = null;

		#region メインロジック

		public override void OnEnter()
		{
			//ランキングメインを取得
			rank_main_ = Singleton<TournamentRank>.instance;

			base.OnEnter ();
			if (GameSystem.portal_manager._launcher_ctrl != null)
			{
				GameSystem.portal_manager._launcher_ctrl.EnablePanel(false);
			}
			PopupOpen ("電波状況を確認の上、再度お試しください。");
		}

		public override void OnExit()
		{
			base.OnExit ();
			if (GameSystem.portal_manager._launcher_ctrl != null)
			{
				GameSystem.portal_manager._launcher_ctrl.EnablePanel(true);
			}
		}

		#endregion

		#region 補助ロジック
		private void PopupOpen(string in_message)
		{
			// The only button is OK, bound to _pushCallback, so the state stays active until the
			// player presses it.
			var buttons = new List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>> ();
			buttons.Add (new KeyValuePair<PopupWindow.ButtonType,tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.OK,_pushCallback));
			
			GameSystem.instance.popup_window.Open (in_message, buttons);
		}
		
		private void _pushCallback(tk2dButton in_source)
		{
			rank_main_.PlaySeSelect();
			Finish();
		}
		#endregion
	}
}
