/*
 * Opens the party view for the current quest and waits for the list header animation. It resets
 * the scene title, activates the map party, loads the quest item, then moves list_top to point 4.
 * It finishes once list_top reports its animation has ended.
 */
namespace ellania.Map {
	/// <summary>
	/// マップパーティの待機.
	/// </summary>
	[HutongGames.PlayMaker.ActionCategory("Map")]
	public class MapPartyConnectionWaitState : HutongGames.PlayMaker.FsmStateAction {
		private MapMain map_main_ = null;

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public MapPartyConnectionWaitState() {
		}
		
		public override void OnEnter()
		{
			map_main_ = MapMain.instance;
			
			map_main_.map_point_move_animation_manager.scene_title_move_animation.setPoint(0);	// シーンタイトル変更. player name ~ からへ


			map_main_.map_party.gameObject.SetActive(true);
			map_main_.map_party.quest_item.setItem(map_main_.quest_list.current_quest_data);

			map_main_.list_top.setPoint(4);
		}
		
		public override void OnUpdate()
		{
			if (map_main_.list_top.isEnd()) {
				Finish();
			}
		}
	}
}
