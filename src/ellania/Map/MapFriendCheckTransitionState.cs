/*
 * PlayMaker action that routes entry into the friend scene. Coming from Party or a recovery, it
 * sets the Friend state, rebinds the back button and sends "Recovery" or "Party"; otherwise it
 * resets the title animation and finishes.
 */
namespace ellania.Map
{
	[HutongGames.PlayMaker.ActionCategoryAttribute("Map")]
	public class MapFriendCheckTransitionState : HutongGames.PlayMaker.FsmStateAction
	{
		public MapFriendCheckTransitionState(){}
		
		public override void OnEnter()
		{
			MapMain l_map_main = Singleton<MapMain>.instance;

			// 編成画面から遷移した場合
			if ((l_map_main.scene_state == MapMain.SceneState.Party ||
			     l_map_main.is_recovery)) 
			{
				l_map_main.scene_state = MapMain.SceneState.Friend;

				l_map_main.backButtonOnClickEventReject ();
				l_map_main.backButtonOnClickEventEntry (MapMain.SceneState.Friend);

				if (l_map_main.is_recovery) 
				{
					l_map_main.is_recovery = false;
					Fsm.Event ("Recovery");
					return;
				}

				Fsm.Event ("Party");
				return;
			}

			l_map_main.map_point_move_animation_manager.scene_title_move_animation.setPoint(0);
			l_map_main.scene_state = MapMain.SceneState.Friend;
			Finish();
		}
	}
}
