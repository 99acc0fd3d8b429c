/*
 * Moves the scene title to point 0, then waits next_timer_ seconds before finishing. The wait
 * keeps the title change apart from the later party exit steps.
 */
namespace ellania.Map {
	/// <summary>
	/// マップパーティ Fromパーティを抜ける際にタイトルをフレンドタイトルへと切り替え.
	/// (パーティ出力の処理とは分けないと、バラバラだったタイトル切り替えが同時に切り替わってしまい演出が変になる.)
	/// </summary>
	[HutongGames.PlayMaker.ActionCategory("Map")]
	public class MapPartyOutChangeTitleState : HutongGames.PlayMaker.FsmStateAction {
		/// <summary>
		/// Public, so it can be set per state from the editor. With 0, the state finishes on its
		/// first update.
		/// </summary>
		public float next_timer_ = 0;

		private MapMain map_main_ = null;
		private float timer_ = 0;

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public MapPartyOutChangeTitleState() {
		}
		
		public override void OnEnter()
		{
			map_main_ = MapMain.instance;
			map_main_.map_point_move_animation_manager.scene_title_move_animation.setPoint(0);
			timer_ = 0;
		}
		
		public override void OnUpdate()
		{
			// Time.deltaTime is added each frame. With next_timer_ at 0.3 and a frame rate of 60,
			// it finishes after about 18 frames.
			timer_ += UnityEngine.Time.deltaTime;
			if (timer_ >= next_timer_) {
				Finish();
			}
		}
	}
}
