/*
 * Runs the boss info top screen. It sets the title, opens the BossInfoMain view and hooks the
 * on-screen back button and the Android back key. OnUpdate then polls BossInfoMain.is_end each
 * frame; once it is set, is_entry decides between finishing this action to go forward and stopping
 * the music and sending "Back". Pressing back stores recovery_data as the scene parameter, which
 * BossInfoInit reads to restore this screen, and then closes the view.
 */
using UnityEngine;
using ellania;
using HutongGames.PlayMaker;

namespace ellania.Boss
{
	[HutongGames.PlayMaker.ActionCategory("Boss")]
	public class BossInfoMainState : ellania.State.ConnectionBaseState
	{
		public override void OnEnter()
		{
			Singleton<BossInfoMain>.instance.menu_title.setTitle("boss_title_bossinfo" );
			Singleton<BossInfoMain>.instance.back_button.item.OnClick += _pushButton;
            Singleton<BossInfoMain>.instance.android_back_key.back += _pushButton; 

			Singleton<BossInfoMain>.instance.init();
			Singleton<BossInfoMain>.instance.open();

			// Both shared flags are cleared after opening, so a value left over from an earlier
			// visit cannot end the state on its first update.
			Singleton<BossInfoMain>.instance.is_end = false;
			Singleton<BossInfoMain>.instance.is_entry = false;
		}

		public override void OnUpdate()
		{
			if(Singleton<BossInfoMain>.instance.is_end)
			{
				Singleton<BossInfoMain>.instance.back_button.item.OnClick -= _pushButton;
                Singleton<BossInfoMain>.instance.android_back_key.back -= _pushButton;

				if(Singleton<BossInfoMain>.instance.is_entry)
				{
					Singleton<BossInfoMain>.instance.is_end = false;
					Singleton<BossInfoMain>.instance.is_entry = false;
					Finish();
				}
				else
				{
					Singleton<BossInfoMain>.instance.stopBgm();
					Singleton<BossInfoMain>.instance.main_fsm.SendEvent("Back");
                }
			}
		}

		public override void OnExit()
		{
			if(Singleton<BossInfoMain>.instance != null)
			{
				Singleton<BossInfoMain>.instance.back_button.item.OnClick -= _pushButton;
                Singleton<BossInfoMain>.instance.android_back_key.back -= _pushButton; 
			}
		}

		private void _pushButton()
		{
			// Presses are ignored while the launcher is pushed or the info menu is moving. The
			// handlers are removed before anything else, so one press closes the view only once.
			if(!Singleton<BossInfoMain>.instance.is_launcher_push &&
				!Singleton<BossInfoMain>.instance.info_menu.is_move)
			{
				Singleton<BossInfoMain>.instance.back_button.item.OnClick -= _pushButton;
				Singleton<BossInfoMain>.instance.android_back_key.back -= _pushButton;
				Singleton<BossInfoMain>.instance.playSe("cancel");
				
				GameSystem.scene_manager.setParamater(Singleton<BossInfoMain>.instance.recovery_data);
				
                Singleton<BossInfoMain>.instance.close();
			}
		}
	}
}
