/*
 * PlayMaker action for the idle friend list. Outside the tutorial it enables the launcher panel
 * and routes the Android back key to a "Back" event, undoing both on exit; it always resets the
 * title animation when leaving.
 */
namespace ellania.Map
{
	using UnityEngine;

	using ellania.Tutorial;

	[HutongGames.PlayMaker.ActionCategoryAttribute("Map")]
	public class MapFriendState : HutongGames.PlayMaker.FsmStateAction
	{
		MapMain map_main_;

		public MapFriendState () {}
		
		public override void OnEnter()
		{
			map_main_ = Singleton<MapMain>.instance;
			if (!TutorialController.isTutorial (TutorialController.sequential_id)) 
			{
				GameSystem.portal_manager._launcher_ctrl.EnablePanel(true);
				
				map_main_.android_back_key.back += _back;
			}
		}
		
		public override void OnExit()
		{
			// Same check as in OnEnter, so only a handler that was added gets removed.
			if (!TutorialController.isTutorial (TutorialController.sequential_id)) 
			{
				map_main_.android_back_key.back -= _back;
				GameSystem.portal_manager._launcher_ctrl.EnablePanel(false);
			}

			map_main_.map_point_move_animation_manager.scene_title_move_animation.setPoint(0);
		}

		/// <summary>端末の戻るキーで呼び出し.</summary>
		private void _back()
		{
			map_main_.playSe ("cancel");
			Fsm.Event ("Back");
		}
	}

}
