/*
 * On entry it returns the menu panels to their idle positions and re-enables the launcher and the
 * menu buttons. The guard collider is lifted once the screen fade has finished.
 */
using HutongGames.PlayMaker;

namespace ellania.Menu
{
	[ActionCategory("Menu")]
	public class MenuIdleState : FsmStateAction
	{
		private bool is_active_;
		
		public MenuIdleState()
		{
		}

		public override void OnEnter ()
		{
			Singleton<MenuMain>.instance.main_move.setPoint( 0 );
			
			Singleton<MenuMain>.instance.info_nameplate.setPoint( 0 );
			Singleton<MenuMain>.instance.menu_nameplate.setPoint( 1 );
			
			GameSystem.portal_manager._launcher_ctrl.EnablePanel( true );
			
			Singleton<MenuMain>.instance.setButtonEnable( true );
			
			// This flag resets on each entry, so the guard collider is disabled once per visit.
			is_active_ = false;
		}

		public override void OnUpdate ()
		{
			if ( !GameSystem.instance.fade.is_fading && !is_active_ )
			{
				is_active_ = true;
				Singleton<MenuMain>.instance.guard_collider.enabled = false;
			}
		}
	}
}
