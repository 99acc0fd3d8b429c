/*
 * Gathers the home screen's PointMoveAnimation components, wired in the Inspector, behind
 * read-only properties so that one reference gives HomeMain all of them. HomeMain.sceneStart calls
 * setPoint(1) on the information, present, menu, party member and extra menu animations.
 * _setButtonEnable switches the BoxCollider2D on the menu and back button objects.
 */
using UnityEngine;

namespace ellania.Home
{
    public class HomePointMoveAnimationManager : MonoBehaviour
    {
		[SerializeField] private PointMoveAnimation infomation_button_move_animation_;
		public PointMoveAnimation infomation_button_move_animation { get { return infomation_button_move_animation_; } }

		[SerializeField] private PointMoveAnimation present_button_move_animation_;
		public PointMoveAnimation present_button_move_animation { get { return present_button_move_animation_; } }

		[SerializeField] private PointMoveAnimation menu_button_move_animation_;
		public PointMoveAnimation menu_button_move_animation { get { return menu_button_move_animation_; } }

		[SerializeField] private PointMoveAnimation party_member_move_animation_;
		public PointMoveAnimation party_member_move_animation { get { return party_member_move_animation_; } }

		/// <summary>
		/// sceneStart calls setPoint(1) on this one only when
		/// caltavan_story_icon_item_.is_feature_release is true.
		/// </summary>
		[SerializeField] private PointMoveAnimation xss_button_move_animation_;
		public PointMoveAnimation xss_button_move_animation { get { return xss_button_move_animation_; } }
		
		[SerializeField] private PointMoveAnimation caltavan_story_list_move_animation_;
		public PointMoveAnimation caltavan_story_list_move_animation { get { return caltavan_story_list_move_animation_; } }

		[SerializeField] private PointMoveAnimation back_button_move_animation_;
		public PointMoveAnimation back_button_move_animation { get { return back_button_move_animation_; } }

		[SerializeField] private PointMoveAnimation extra_menu_move_animation_;
		public PointMoveAnimation extra_menu_move_animation { get { return extra_menu_move_animation_; } }
    }
}
