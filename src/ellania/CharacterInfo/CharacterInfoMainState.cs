/*
 * Enables the scrollable UI, the drama button, the back key and the launcher panel on enter, and
 * turns them off again on exit.
 */
namespace ellania.CharacterInfo
{
	[HutongGames.PlayMaker.ActionCategory("CharacterInfo")]
	public class CharacterInfoMainState : HutongGames.PlayMaker.FsmStateAction
	{
		public override void OnEnter()
		{
			Singleton<CharacterInfoMain>.instance.setEnableScrollUI(true);
			Singleton<CharacterInfoMain>.instance.setEnableDramaButton(true);
			Singleton<CharacterInfoMain>.instance.registAndroidBackKeyEvent();
			GameSystem.portal_manager._launcher_ctrl.EnablePanel(true);
		}

		public override void OnExit()
		{
			// シーン終了する時には既にnullになってるから
			if(Singleton<CharacterInfoMain>.instance != null)
			{
				Singleton<CharacterInfoMain>.instance.setEnableScrollUI(false);
				Singleton<CharacterInfoMain>.instance.setEnableDramaButton(false);
				Singleton<CharacterInfoMain>.instance.unregistAndroidBackKeyEvent();
			}
			// This step is outside the null check because it goes through GameSystem, not through
			// the singleton.
			GameSystem.portal_manager._launcher_ctrl.EnablePanel(false);
		}
	}
}
