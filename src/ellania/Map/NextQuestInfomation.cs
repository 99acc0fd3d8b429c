/*
 * Points at the next quest spot when it lies outside the map camera's view. The object starts
 * inactive and is shown by setNextQuestPosition. Each frame, Update converts the target to
 * viewport coordinates; if the target is inside the view it hides the arrow and the plate.
 * Otherwise it shows them, pins the arrow to the edge of the view that faces the target, and turns
 * the arrow toward the target.
 */
namespace ellania.Map
{
	using UnityEngine;

	public class NextQuestInfomation : MonoBehaviour
	{
		[SerializeField]
		private Transform next_quest_point_arrow_anchor_;

		[SerializeField]
		private Transform next_quest_point_arrow_;

		[SerializeField]
		private Transform next_plate_;

		[SerializeField]
		private Camera map_scroll_camera_;

		[SerializeField]
		private BoxCollider2D collider_;

		[SerializeField]
		private float next_arrow_pos_limit_x_;

		[SerializeField]
		private float next_arrow_pos_limit_upper_y_;

		[SerializeField]
		private float next_arrow_pos_limit_lower_y_;

		[SerializeField]
		private float next_plate_pos_x_;

		[SerializeField]
		private float next_plate_pos_y_;

		/// <summary>
		/// Written as a side effect of _isNextQuestPointInScreen in Update, and read by
		/// _updateNextInfo in the same frame, so the visibility check must run first.
		/// </summary>
		private bool is_viewport_in_screen_x;
		private bool is_viewport_in_screen_y;

		private Vector3 next_quest_pos_ = Vector3.zero;

		/// <summary>
		/// Activating the object lets Start and Update run; the pointer stays hidden until the next
		/// screen check finds the target outside the view.
		/// </summary>
		public void setNextQuestPosition(Vector3 in_position)
		{
			next_quest_pos_ = in_position;
			gameObject.SetActive(true);
		}

		public void setColliderEnable(bool in_enabled)
		{
			collider_.enabled = in_enabled;
		}

		private void Awake()
		{
			gameObject.SetActive(false);
		}

		private void Start()
		{
			if (map_scroll_camera_ == null)
			{
				Debug.LogError("----- Don't Found Camera !! -----");
			}

			if (next_quest_point_arrow_.collider2D == null)
			{
				Debug.LogError(" ----- BoxCollider2D is None !! ----- ");
			}

			_nextInfoEnable(false);
		}

		/// <summary>
		/// The check also fills the in-screen flags; renderers and the collider are switched on
		/// only when they are off, then the arrow and plate are placed.
		/// </summary>
		private void Update()
		{
			if (_isNextQuestPointInScreen())
			{
				_nextInfoEnable(false);
				return;
			}

			if (!_isNextInfoEnable())
			{
				_nextInfoEnable(true);
			}

			_updateNextInfo();
		}

		/// <summary>
		/// Picks the corner case when both axes are outside the view, and the side case or the top
		/// and bottom case when only one is; the final else cannot be reached after Update's
		/// in-screen check.
		/// </summary>
		private void _updateNextInfo()
		{
			Vector3 distance = next_quest_pos_ - next_quest_point_arrow_anchor_.position;

			if (!is_viewport_in_screen_x && !is_viewport_in_screen_y)
			{
				_updateNextInfoItem(distance);
			}
			else if (!is_viewport_in_screen_x)
			{
				_updateSideNextInfoItem(distance);
			}
			else if (!is_viewport_in_screen_y)
			{
				_updateTopAndBottomNextInfoItem(distance);
			}
			else
			{
				Debug.LogError("----- ??? -----");
			}

			Vector3 next_quest_pos = new Vector3(next_quest_pos_.x, next_quest_pos_.y);
			Vector3 next_quest_point_pos = new Vector3(next_quest_point_arrow_.position.x, next_quest_point_arrow_.position.y);

			// The z values are dropped, so the arrow turns only in the XY plane, with its local
			// down direction facing the target.
			Vector3 direction = (next_quest_pos - next_quest_point_pos).normalized;

			next_quest_point_arrow_.rotation = Quaternion.FromToRotation(Vector3.down, direction);
		}

		/// <summary>
		/// Both axes are outside the view, so the arrow goes to a corner at plus or minus the x
		/// limit and the upper or lower y limit. The plate shifts by -next_plate_pos_y_ when the
		/// target is above and by +next_plate_pos_y_ when it is below.
		/// </summary>
		private void _updateNextInfoItem(Vector3 in_distance)
		{
			float arrow_x = 0f;
			float arrow_y = 0f;
			float plate_y = 0f;

			Vector3 distance = in_distance;

			if (distance.x >= 0f)
			{
				arrow_x = next_arrow_pos_limit_x_;
			}
			else
			{
				arrow_x = -next_arrow_pos_limit_x_;
			}

			if (distance.y >= 0f)
			{
				arrow_y = next_arrow_pos_limit_upper_y_;

				plate_y = -next_plate_pos_y_;
			}
			else
			{
				arrow_y = next_arrow_pos_limit_lower_y_;

				plate_y = next_plate_pos_y_;
			}

			next_quest_point_arrow_.localPosition = new Vector3(arrow_x, arrow_y);
			next_plate_.localPosition = new Vector3(arrow_x, arrow_y + plate_y);
		}

		/// <summary>
		/// Scales the offset so its x lands on the x limit; with a limit of 300 and a distance of
		/// (600, 200), the factor is 0.5 and the arrow y is 100. The plate sits beside the arrow on
		/// that side.
		/// </summary>
		private void _updateSideNextInfoItem(Vector3 in_distance)
		{
			float arrow_x = 0f;
			float arrow_y = 0f;
			float plate_x = 0f;

			Vector3 distance = in_distance;

			if (distance.x >= 0f)
			{
				arrow_x = next_arrow_pos_limit_x_;
				plate_x = next_plate_pos_x_;
			}
			else
			{
				arrow_x = -next_arrow_pos_limit_x_;
				plate_x = -next_plate_pos_x_;
			}

			float normalized_value = next_arrow_pos_limit_x_ / distance.x;

			if (normalized_value < 0f)
			{
				normalized_value *= -1f;
			}

			arrow_y = distance.y * normalized_value;

			next_quest_point_arrow_.localPosition = new Vector3(arrow_x, arrow_y);

			next_plate_.localPosition = new Vector3(plate_x, arrow_y + next_plate_pos_y_);
		}

		/// <summary>
		/// Scales the offset so its y lands on the upper or lower limit; with an upper limit of 400
		/// and a distance of (100, 800), the factor is 0.5 and the arrow x is 50.
		/// </summary>
		private void _updateTopAndBottomNextInfoItem(Vector3 in_distance)
		{
			float arrow_x = 0f;
			float arrow_y = 0f;
			float plate_y = 0f;

			Vector3 distance = in_distance;

			float normalized_value = 0f;

			if (distance.y >= 0f)
			{
				arrow_y = next_arrow_pos_limit_upper_y_;

				plate_y = -next_plate_pos_y_;

				normalized_value = next_arrow_pos_limit_upper_y_ / distance.y;
			}
			else
			{
				arrow_y = next_arrow_pos_limit_lower_y_;

				plate_y = next_plate_pos_y_;

				normalized_value = next_arrow_pos_limit_lower_y_ / distance.y;
			}

			arrow_x = distance.x * normalized_value;

			next_quest_point_arrow_.localPosition = new Vector3(arrow_x, arrow_y);

			next_plate_.localPosition = new Vector3(arrow_x, arrow_y + plate_y);
		}

		private void _nextInfoEnable(bool in_enable)
		{
			next_quest_point_arrow_.collider2D.enabled = in_enable;
			next_quest_point_arrow_.renderer.enabled = in_enable;
			next_plate_.renderer.enabled = in_enable;
		}

		/// <summary>
		/// Reaches the field through the MapMain singleton to move to the next place point.
		/// </summary>
		private void _pushNext()
		{
			Singleton<MapMain>.instance.field.playMoveNextPlacePoint();
		}

		/// <summary>
		/// Counts as enabled only when both the arrow and the plate render.
		/// </summary>
		private bool _isNextInfoEnable()
		{
			return (next_quest_point_arrow_.renderer.enabled && next_plate_.renderer.enabled);
		}

		private bool _isNextQuestPointInScreen()
		{
			Vector3 next_quest_point_pos_in_screen = map_scroll_camera_.WorldToViewportPoint(next_quest_pos_);

			if (_isWorldToViewportPointInScreen(next_quest_point_pos_in_screen))
			{
				return true;
			}

			return false;
		}

		private bool _isWorldToViewportPointInScreen(Vector3 in_point_position)
		{
			is_viewport_in_screen_x =  _isWorldToViewportPointInScreenX(in_point_position);
			is_viewport_in_screen_y = _isWorldToViewportPointInScreenY(in_point_position);

			return (is_viewport_in_screen_x && is_viewport_in_screen_y);
		}

		private bool _isWorldToViewportPointInScreenX(Vector3 in_point_position)
		{
			return (in_point_position.x >= 0f && in_point_position.x <= 1f);
		}

		/// <summary>
		/// The visible band is narrower in y, 0.05 to 0.85, than in x, 0 to 1, so a target near the
		/// top or bottom edge still counts as off screen.
		/// </summary>
		private bool _isWorldToViewportPointInScreenY(Vector3 in_point_position)
		{
			return (in_point_position.y >= 0.05f && in_point_position.y <= 0.85f);
		}
	}
}
