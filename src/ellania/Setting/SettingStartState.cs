/*
 * Opens the settings scene. It fires the tutorial's scene-start timing during a tutorial, starts
 * BGM 0, moves the party cost panel to point 1 and plays the info slide. It then slides the move
 * objects in, unless the parameter asks to open straight into the character list, in which case it
 * hides the main UI. It finishes on the first update.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Setting
{
	[ActionCategory( "Setting" )]
	public class SettingStartState : FsmStateAction
	{
		public override void OnEnter()
		{
			if( Tutorial.TutorialController.isTutorial( Tutorial.TutorialController.sequential_id ) ) {
				Tutorial.TutorialController.checkTiming( Tutorial.TutorialTiming.SceneStart );
			}
			
			Singleton<SettingMain>.instance.playBgm( 0 );
			
			Singleton<SettingMain>.instance.characters_window_group.party_cost_move_animation.setPoint( 1 );
			Singleton<SettingMain>.instance.slide_object.play();
			
			SettingData param = GameSystem.scene_manager.getParameter() as SettingData;
			if( param == null || param.go_character_ == false ) {
				foreach( TranslationAnimation anim in Singleton<SettingMain>.instance.move_object_list ) {
					anim.play();
				}
			} else {
				Singleton<SettingMain>.instance.main_ui.SetActive( false );
			}
		}
		
		public override void OnUpdate()
		{
			Finish();
		}
	}
}
