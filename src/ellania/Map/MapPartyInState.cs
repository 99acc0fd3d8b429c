/*
 * Switches the title to id 3 and moves it to point 1, initializes the party's under menu, then
 * moves list_top to point 5. It finishes once list_top's animation has ended.
 */
namespace ellania.Map {
	/// <summary>
	/// マップパーティ.
	/// </summary>
	[HutongGames.PlayMaker.ActionCategory("Map")]
	public class MapPartyInState : HutongGames.PlayMaker.FsmStateAction {
		private MapMain map_main_ = null;

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public MapPartyInState() {
		}
		
		public override void OnEnter()
		{
			map_main_ = MapMain.instance;

			map_main_.map_point_move_animation_manager.scene_title_move_animation.setTitleID(3);
			map_main_.map_point_move_animation_manager.scene_title_move_animation.setPoint(1);
			map_main_.map_party.setUnderMenuInit();

			map_main_.list_top.setPoint(5);
		}
		
		public override void OnUpdate()
		{
			if (map_main_.list_top.isEnd()) {
				Finish();
			}
		}
	}
}
