/*
 * Plays the raid boss arrival cut-in once, when a raid event exists and the appear flag is set.
 * Otherwise it finishes immediately, without running the base class's entry logic. Once the
 * animation has ended and the base class reports no running effect, it hides the animation, clears
 * the appear flag and finishes.
 */
namespace ellania.Map {
	/// <summary>
	/// レイドボススカウト演出.
	/// </summary>
	[HutongGames.PlayMaker.ActionCategory("Map")]
	public class MapNoticeRaidBossEntryState : MapNoticeCutInBase
	{
		public MapNoticeRaidBossEntryState() {
		}

		public override void OnEnter() {
			if (!isEffectPlay()) {
				Finish();
				return;
			}

			MapMain.instance.map_point_move_animation_manager.raid_boss_entry_move_animation.gameObject.SetActive(true);
			MapMain.instance.playSe("jingle_kronosinvasion");

			// The base entry runs only after the animation object is active and the jingle has
			// started.
			base.OnEnter();
		}

		public override void OnUpdate()
		{
			base.OnUpdate();

			if (MapMain.instance.map_point_move_animation_manager.raid_boss_entry_move_animation.isEnd() && !is_effect_animation_) {
				MapMain.instance.map_point_move_animation_manager.raid_boss_entry_move_animation.gameObject.SetActive(false);
				// Clearing the flag stops the cut-in from playing again until the flag is set once
				// more.
				GameSystem.instance.game_data.is_appear_raid_boss_ = false;
				Finish();
			}
		}
		
		/// <summary>
		/// This override of the base hook moves the raid boss animation to point 1.
		/// </summary>
		public override void moveEffect() {
			MapMain.instance.map_point_move_animation_manager.raid_boss_entry_move_animation.setPoint(1);
		}

		/// <summary>
		/// エフェクト処理するかしないか.
		/// </summary>
		/// <returns><c>true</c> エフェクト処理する, <c>false</c> エフェクト処理しない.</returns>
		private bool isEffectPlay() {
			if (MapMain.instance.raid_event_info != null && GameSystem.instance.game_data.is_appear_raid_boss_) {
				return true;
			}
			return false;
		}
	}
}
