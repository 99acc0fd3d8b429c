/*
 * Prepares the title screen before connecting. It stops the BGM, disables the title buttons, sets
 * the fade quad to opaque black, copies the terms-of-service URL and closes the portal manager,
 * then finishes immediately.
 */
using UnityEngine;

namespace ellania.Title
{
	[HutongGames.PlayMaker.ActionCategory("Title")]
	public class TitleConnectStartState : HutongGames.PlayMaker.FsmStateAction
	{
		private TitleMain title_main_ = null;

		private Color32 color_black_ = new Color32(0,0,0,255);

		public override void OnEnter()
		{	
			title_main_ = TitleMain.instance;
			title_main_.stopBgm();
			title_main_.setButtonEnables(false);
			title_main_.fade_quad.SetColor(color_black_);

			//利用規約のURLを設定する
			title_main_.setTermsOfServiceUrl();

			//ポータルの消去
			GameSystem.portal_manager.Exit();

			Finish();
		}
	}
}
