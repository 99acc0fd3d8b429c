/*
 * Settings page that holds the menu's back button while it is active. Both that button and the
 * Android back key play the cancel sound, call setOptionDataUpdate on the sound settings and slide
 * back to the main menu.
 */
using UnityEngine;
using ellania.Option;

namespace ellania.Battle
{
	public class SettingMenu : MenuPage
	{
		/// <summary>
		/// The handler is added and removed with page activation, so the back button acts for this
		/// page only while it is shown.
		/// </summary>
		public override void SetPageActive(bool active)
		{
			if (active) {
				this.menu.back_button.OnClick += this.OnClickBackButton;
				this.menu.back_button.enabled = true;
			}
			else {
				this.menu.back_button.OnClick -= this.OnClickBackButton;
				this.menu.back_button.enabled = false;
			}
		}
		
		public override void OnAndroidBackKey()
		{
			BattleScene.instance.PlaySe("cancel");
			this.Back();
		}

		private void OnClickBackButton()
		{
			BattleScene.instance.PlaySe("cancel");
			this.Back();
		}
		
		private void Back()
		{
			this.sound_setting_.setOptionDataUpdate();
			// The result of SwapPage is ignored. During a transition nothing navigates, but
			// setOptionDataUpdate has already run.
			this.menu.SwapPage(this.menu.main_menu, false);
		}

		[SerializeField] private SoundSetting sound_setting_;
	}
}
