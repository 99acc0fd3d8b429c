/*
 * Waits frame by frame until the fade ends, then enables the launcher panel and the Android back
 * key, and finishes.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Menu
{
	[ActionCategory("Menu")]
	public class MenuInitState : FsmStateAction
	{
		public MenuInitState()
		{
		}

		public override void OnUpdate ()
		{
			if ( !GameSystem.instance.fade.is_fading )
			{
				GameSystem.portal_manager._launcher_ctrl.EnablePanel( true );
				Singleton<MenuMain>.instance.android_back_key.enabled = true;
				Finish();
			}
		}
	}
}
