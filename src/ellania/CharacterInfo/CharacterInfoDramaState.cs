/*
 * Opens the drama popup, disables the launcher panel and registers the back key. On exit it
 * reverses all three.
 */
namespace ellania.CharacterInfo
{
	[HutongGames.PlayMaker.ActionCategory("CharacterInfo")]
	public class CharacterInfoDramaState : HutongGames.PlayMaker.FsmStateAction
	{
		public override void OnEnter()
		{
			Singleton<CharacterInfoMain>.instance.drama_popup.Open();
			// The launcher panel is turned off while the popup is open and restored in OnExit.
			GameSystem.portal_manager._launcher_ctrl.EnablePanel(false);
			Singleton<CharacterInfoMain>.instance.registAndroidBackKeyEvent();
		}

		public override void OnExit()
		{
			// シーン終了する時には既にnullになってるから
			if(Singleton<CharacterInfoMain>.instance != null)
			{
				Singleton<CharacterInfoMain>.instance.drama_popup.Close();
				GameSystem.portal_manager._launcher_ctrl.EnablePanel(true);
				Singleton<CharacterInfoMain>.instance.unregistAndroidBackKeyEvent();
			}
		}
	}
}
