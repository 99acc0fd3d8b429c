/*
 * PlayMaker action that leaves the friend list: it moves the list top back, reactivates the quest
 * list and restores the title after a 0.1 s delay, and finishes when the list top animation ends.
 * On exit it clears any friend items and hides the list.
 */
namespace ellania.Map
{
	using UnityEngine;

	[HutongGames.PlayMaker.ActionCategoryAttribute("Map")]
	public class MapFriendOutState : HutongGames.PlayMaker.FsmStateAction
	{
		MapMain map_main_;

		public MapFriendOutState () { }

		public override void OnEnter() 
		{
			map_main_ = Singleton<MapMain>.instance;
			map_main_.list_top.setPoint(1);

			map_main_.quest_list.gameObject.SetActive (true);
			map_main_.quest_list.name_plate.setPoint (1);
			map_main_.map_point_move_animation_manager.scene_title_move_animation.setPointAndDelay (1, 0.1f);
			map_main_.map_point_move_animation_manager.scene_title_move_animation.setTitleID (1);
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
			if (map_main_.friend_list.item_object_list.Count != 0) 
			{
				map_main_.friend_list.deleteItemList();
			}

			map_main_.friend_list.gameObject.SetActive(false);
		}
	}
}
