/*
 * Idle state of the settings screen. On entry it resets the pushed party button. It then either
 * jumps to the character list when the scene parameter asks for it or enables the UI, and outside
 * tutorials it hooks the Android back key. Exit disables the UI and unhooks the key. Each frame, a
 * pushed party button becomes the main party index and Make is sent.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Setting
{
	[ActionCategory( "Setting" )]
	public class SettingMainState : FsmStateAction
	{
		PartyButtonGroup party_button_group_;

		public override void OnEnter()
		{
			party_button_group_ = Singleton<SettingMain>.instance.party_button_group;
			
			// ツールチップ含むパーティボタンのプッシュ状態のリセット.
			party_button_group_.push_party_button = -1;
			
			SettingData param = GameSystem.scene_manager.getParameter() as SettingData;
			
			// キャラボタンのプッシュ状態.
			if( param != null && param.go_character_ ) {
				// The flag is cleared so the jump to the character list happens only once per
				// parameter.
				param.go_character_ = false;
				Singleton<SettingMain>.instance.characters_window_group.setCharacterList( param.current_member_index_ );
				Fsm.Event( "Character" );
			} else {
				Singleton<SettingMain>.instance.enableUI( true );
			}

			if( ! Tutorial.TutorialController.isTutorial( Tutorial.TutorialController.sequential_id ) ) {
				Singleton<SettingMain>.instance.registAndroidBackKeyEvent();
			}
		}

		public override void OnExit()
		{
			if( Singleton<SettingMain>.instance != null ) {

				// UIの操作を無効に.
				Singleton<SettingMain>.instance.enableUI( false );
				
				if( ! Tutorial.TutorialController.isTutorial( Tutorial.TutorialController.sequential_id ) ) {
					Singleton<SettingMain>.instance.unregistAndroidBackKeyEvent();
				}
			}
		}

		public override void OnUpdate()
		{
			// パーティボタンが押されたかを調べる.
			if( 0 <= party_button_group_.push_party_button ) {
				Singleton<SettingMain>.instance.main_party_index = party_button_group_.push_party_button;
				Singleton<SettingMain>.instance.playSe( "select" );
				Singleton<SettingMain>.instance.main_fsm.SendEvent( "Make" );
			}
		}
	}
}
