/*
 * Picks the transition out of the quest step and fires it once the scene title animation has
 * ended. Coming from the friend or AP check screens, it returns to the quest state with "Back".
 * With jump data present, it fires "JumpQuest". Otherwise it resets the title, sets the quest
 * state and fires "Map".
 */
namespace ellania.Map {
	/// <summary>
	/// クエストトランジションチェック.
	/// </summary>
	[HutongGames.PlayMaker.ActionCategory("Map")]
	public class MapQuestCheckTransitionState : HutongGames.PlayMaker.FsmStateAction {

		private MapMain map_main_ = null;
		private string fsm_event_name_ = string.Empty;


		public MapQuestCheckTransitionState() { 
		}
		
		public override void OnEnter()
		{
			map_main_ = MapMain.instance;
			// The Friend or APCheck check comes first, so a return from those screens takes "Back"
			// even when jump data is set.
			if (map_main_.scene_state == MapMain.SceneState.Friend || map_main_.scene_state == MapMain.SceneState.APCheck) {
				map_main_.scene_state = MapMain.SceneState.Quest;
				map_main_.backButtonOnClickEventEntry(MapMain.SceneState.Quest);
				fsm_event_name_ = "Back";
			} else if (map_main_.map_chara_quest_data != null) {
				fsm_event_name_ = "JumpQuest";
			} else {
				map_main_.map_point_move_animation_manager.scene_title_move_animation.setPoint(0);
				map_main_.scene_state = MapMain.SceneState.Quest;
				fsm_event_name_ = "Map";
			}
		}
		
		public override void OnUpdate()
		{
			if (map_main_.map_point_move_animation_manager.scene_title_move_animation.isEnd()) {
				// Fires only once the title animation has ended, so the title never changes
				// mid-transition.
				Fsm.Event(fsm_event_name_);
			}
		}
	}
}
