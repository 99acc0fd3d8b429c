/*
 * PlayMaker action for returning to the friend list on recovery: it re-enables the back button and
 * waits for the list top animation to end. On exit it plays the background fade and enables the
 * launcher panel.
 */
namespace ellania.Map
{
	using UnityEngine;

	[HutongGames.PlayMaker.ActionCategoryAttribute("Map")]
	public class MapFriendRecoveryState : HutongGames.PlayMaker.FsmStateAction
	{
		MapMain map_main_;

		public MapFriendRecoveryState () { }

		public override void OnEnter() 
		{
			map_main_ = Singleton<MapMain>.instance;

			map_main_.map_point_move_animation_manager.back_button_move_animation.collider2D.enabled = true;
			map_main_.map_point_move_animation_manager.back_button_move_animation.transform.FindChild ("ButtonMask").gameObject.SetActive (false);
		}

		public override void OnUpdate()
		{
			if (map_main_.list_top.isEnd ()) 
			{
				Finish();
			}
		}

		public override void OnExit()
		{
			map_main_.background_alpha_animation.play ();
			GameSystem.portal_manager._launcher_ctrl.EnablePanel (true);
		}
	}
}
