/*
 * Holds inspector references to the map's slide-in animations so other map code can reach each one
 * through a read-only property. Nothing is created or changed here.
 */
namespace ellania.Map
{
	using UnityEngine;

	public class MapPointMoveAnimationManager : MonoBehaviour
	{
		[SerializeField]
		private PointMoveAnimation back_button_move_animation_;

		[SerializeField]
		private PointMoveAnimation raid_boss_banner_move_animation_;

		[SerializeField]
		private PointMoveAnimation party_cost_move_animation_;

		[SerializeField]
		private PointMoveAnimation chapter_clear_move_animation_;

		[SerializeField]
		private PointMoveAnimation raid_boss_entry_move_animation_;

		[SerializeField]
		private PointMoveAnimation apuri_move_animation_;

		[SerializeField]
		private PointMoveAnimation extra_quest_animation_;

		[SerializeField]
		private SceneTitleMoveAnimation scene_title_move_animation_;

		/// <summary>
		/// MapMain takes the tk2dUIItem from this object's GameObject to switch which back handler
		/// the back button calls.
		/// </summary>
		public PointMoveAnimation back_button_move_animation { get { return back_button_move_animation_; } }
		public PointMoveAnimation raid_boss_banner_move_animation { get { return raid_boss_banner_move_animation_; } }
		public PointMoveAnimation party_cost_move_animation { get { return party_cost_move_animation_; } }
		public PointMoveAnimation chapter_clear_move_animation { get { return chapter_clear_move_animation_; } }
		public PointMoveAnimation raid_boss_entry_move_animation { get { return raid_boss_entry_move_animation_; } }
		public PointMoveAnimation apuri_move_animation { get { return apuri_move_animation_; } }
		public PointMoveAnimation extra_quest_animation { get { return extra_quest_animation_; } }
		public SceneTitleMoveAnimation scene_title_move_animation { get { return scene_title_move_animation_; } }
	}
}
