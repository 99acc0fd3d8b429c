/*
 * Marks the scene as the party screen and re-registers the back-button click handling for that
 * state. When the map was rebuilt from recovery data, it clears the recovery flag, plays the
 * background fade and fires "Recovery". Otherwise it finishes normally.
 */
namespace ellania.Map {
	/// <summary>
	/// パーティトランジションチェック.
	/// </summary>
	[HutongGames.PlayMaker.ActionCategory("Map")]
	public class MapPartyCheckTransitionState : HutongGames.PlayMaker.FsmStateAction {

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public MapPartyCheckTransitionState() {
		}

		public override void OnEnter()
		{
			MapMain map_main = MapMain.instance;
			map_main.scene_state = MapMain.SceneState.Party;
			map_main.backButtonOnClickEventReject();
			map_main.backButtonOnClickEventEntry(MapMain.SceneState.Party);

			// is_recovery is set by MapRecoveryState. Clearing it here means the recovery path is
			// taken only once.
			if (map_main.is_recovery) {
				map_main.is_recovery = false;
				map_main.background_alpha_animation.play();
				Fsm.Event("Recovery");
			} else {
				Finish();
			}
		}
	}
}
