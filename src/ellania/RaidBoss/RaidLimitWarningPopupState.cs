/*
 * Tells the player that this raid event needs an affiliation choice, and finishes the FSM action
 * when OK is pressed. Unlike the other limit states, it opens GameSystem's popup_window directly,
 * with an empty title and centered white text. OnEnter disables the launcher panel and hooks the
 * Android back key. OnExit re-enables the panel and resets the school button positions.
 */
using System.Collections.Generic;
using HutongGames.Utility;
using HutongGames.PlayMaker;
using UnityEngine;

namespace ellania.RaidBoss
{
	[ActionCategory("RaidBoss/Limit")]
	public class RaidLimitWarningPopupState : RaidPopUpStateBase
	{
		private RaidBossMain raid_main_ = null;

		public RaidLimitWarningPopupState()
		{}

		public override void OnEnter()
		{
			GameSystem.portal_manager._launcher_ctrl.EnablePanel(false);
			raid_main_ = Singleton<RaidBossMain>.instance;
			raid_main_.android_back_key.back += _pushAndroidBackKey;

			List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>> list =
				new List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();

			list.Add(new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(
				PopupWindow.ButtonType.OK, _pushOkButton));

			string title = string.Empty;
			string message = string.Empty;

			string line_feed = "\n";

			message = "<size=38>今回のクロノス来襲イベントではあなたの" + line_feed +
				"所属を選択する必要があります。" + line_feed +
				"選んだ所属と異なる所属のキャラクターは" + line_feed +
				"連れていけません。" + line_feed +
				"※無所属のキャラクターはどの所属を選ん" + line_feed + "でも連れていけます。" + line_feed +
				"※ゲストは所属に関係なく連れていけます。</size>\n\n" +
				"<size=40>所属を選んでください。" + line_feed + "</size>";

			GameSystem.instance.popup_window.Open(title,
				Color.white, message, list, TextAlignment.Center);
		}

		public override void OnExit()
		{
			raid_main_.android_back_key.back -= _pushAndroidBackKey;
			GameSystem.portal_manager._launcher_ctrl.EnablePanel(true);
			raid_main_.back_button.OnClick -= _pushBackButton;
			raid_main_.android_back_key.back -= _pushBackButton;
			raid_main_.schoolButtonPositionDefault();
		}

		private void _pushOkButton(tk2dButton button)
		{
			raid_main_.playSe("select");
			// Finishes straight from the button, without waiting for the popup to report that it
			// has closed.
			Finish();
		}

		/// <summary>
		/// Finishes as OK would, then closes the popup itself, since no popup button was pressed.
		/// </summary>
		private void _pushBackButton()
		{
			_pushOkButton(null);
			GameSystem.instance.popup_window.Close();
		}

		private void _pushAndroidBackKey()
		{
			// Removes itself before acting, so a later back key press in this state does nothing
			// more.
			raid_main_.android_back_key.back -= _pushAndroidBackKey;
			_pushBackButton();
		}
	}
}
