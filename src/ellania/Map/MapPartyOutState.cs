/*
 * Leaves the party view for the friend list. It resets the cost display, shows the friend list and
 * moves list_top to point 3. The title is delayed by 0.1 seconds and switched to id 2. It finishes
 * when list_top's animation ends, and on exit it clears the party field and hides the map party.
 */
namespace ellania.Map {
	/// <summary>
	/// マップパーティアウト 他ユーザーパーティ退場処理.
	/// </summary>
	[HutongGames.PlayMaker.ActionCategory("Map")]
	public class MapPartyOutState : HutongGames.PlayMaker.FsmStateAction {
		private MapMain map_main_ = null;

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public MapPartyOutState() {
		}
		
		public override void OnEnter()
		{
			map_main_ = MapMain.instance;

			map_main_.map_point_move_animation_manager.party_cost_move_animation.setPoint(0);
			map_main_.friend_list.gameObject.SetActive(true);
			map_main_.list_top.setPoint(3);
			map_main_.map_point_move_animation_manager.scene_title_move_animation.setPointAndDelay(1, 0.1f);
			map_main_.map_point_move_animation_manager.scene_title_move_animation.setTitleID(2);
		}
		
		public override void OnUpdate()
		{
			if (map_main_.list_top.isEnd()) {
				Finish();
			}
		}

		public override void OnExit()
		{
			// Clearing the field happens only on exit, so the party stays visible while the list
			// animation plays.
			map_main_.map_party.clearField();
			map_main_.map_party.gameObject.SetActive(false);
		}
	}
}
