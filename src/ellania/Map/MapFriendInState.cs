/*
 * PlayMaker action that plays the friend list's entry: it moves the list top and the scene title
 * to their shown points, enables the back button and hides its mask, and binds the button to the
 * Friend state. OnUpdate finishes once the list top animation ends.
 */
namespace ellania.Map
{
	using UnityEngine;

	[HutongGames.PlayMaker.ActionCategoryAttribute("Map")]
	public class MapFriendInState : HutongGames.PlayMaker.FsmStateAction
	{
		MapMain map_main_;

		public MapFriendInState () { }

		public override void OnEnter() 
		{
			map_main_ = Singleton<MapMain>.instance;
			
			map_main_.list_top.setPoint(3);
			map_main_.map_point_move_animation_manager.scene_title_move_animation.setTitleID (2);
			map_main_.map_point_move_animation_manager.scene_title_move_animation .setPoint (1);

			map_main_.map_point_move_animation_manager.back_button_move_animation.collider2D.enabled = true;
			map_main_.map_point_move_animation_manager.back_button_move_animation.transform.FindChild ("ButtonMask").gameObject.SetActive (false);

			// 戻るボタン設定
			map_main_.backButtonOnClickEventReject();	// 一度リジェクト
			map_main_.backButtonOnClickEventEntry(MapMain.SceneState.Friend);
		}

		public override void OnUpdate()
		{
			if (map_main_.list_top.isEnd ()) 
			{
				Finish();
			}
		}
	}
}
