/*
 * Shows the leader character on the map and moves it between place points. createCharacter builds
 * the sprite from an asset bundle, and setPosition places it at a point at once. Update moves it
 * in straight steps from start_position_ to end_position_ over max_timer frames. Awake turns
 * Update off, so it runs only after something enables the component.
 */
namespace ellania.Map
{
	using UnityEngine;

	public class MapPlayerController : PlayerController
	{
		[SerializeField]
		private float y_offset_;

		private Vector3 start_position_ = Vector3.zero;
		private Vector3 end_position_ = Vector3.zero;

		private GameObject leader_character_;
		private Transform player_transform_;

		private int timer_;
		private AssetBundleInterface asset_bundle_;

		/// <summary>
		/// Reported inverted by isMoveEnd; Update clears it on the frame where timer_ reaches 9.
		/// </summary>
		private bool is_moving = false;

		private const int max_timer = 10;

        
		/// <summary>
		/// Places the player at the point, raised by y_offset_ and 5 units lower in z than the
		/// point.
		/// </summary>
		public void setPosition(PlacePoint in_point)
		{
			Transform point_transform = in_point.gameObject.transform;

			player_transform_.position = new Vector3(point_transform.position.x, point_transform.position.y + y_offset_, point_transform.position.z - 5.0f);
		}

        public void setEnable(bool enabled)
		{
			if (leader_character_ != null)
			{
				leader_character_.SetActive(enabled);
            }
        }

		public bool isMoveEnd()
		{
			return !is_moving;
		}

        /// <summary>
        /// The bundle is kept so OnDestroy can dispose it; if the prefab or the animator is
        /// missing, it logs an error and stops early.
        /// </summary>
        protected override void createCharacter(AssetBundleInterface in_asset_bundle)
        {

			asset_bundle_ = in_asset_bundle;

            Object character_prefab = asset_bundle_.Load("prefab");

            if (character_prefab == null)
            {
                Debug.LogError("character prefab not found.");
                return;
            }

            GameObject character = ScriptHelper.InstantiatePrefab(character_prefab) as GameObject;
            leader_character_ = character;

            Transform character_transform = character.transform;
            character_transform.parent = player_transform_;
			character_transform.localPosition = new Vector3(-5.0f, 30.0f);
            character_transform.localScale = Vector3.one;

            setLayer(character.transform, gameObject.layer);
            Transform offset = character.transform.FindChild("Offset");
            // Exact float matches on the Offset child's x scale: 0.45 becomes 0.8, 0.5 becomes
            // 0.9, 0.8 becomes 1.4 and 1.0 becomes 1.7, and any other value is left as it is.
            if (offset.localScale.x == 0.45f)
            {
                offset.localScale = new Vector3(0.8f, 0.8f);
            }
            else if (offset.localScale.x == 0.5f)
            {
                offset.localScale = new Vector3(0.9f, 0.9f);
            }

            else if (offset.localScale.x == 0.8f)
            {
                offset.localScale = new Vector3(1.4f, 1.4f);
            }

            else if (offset.localScale.x == 1.0f)
            {
                offset.localScale = new Vector3(1.7f, 1.7f);
            }

            tk2dSpriteAnimator animator = ScriptHelper.GetComponentInChildren<tk2dSpriteAnimator>(character.transform);
			
            if (animator == null)
            {
                Debug.LogError("tk2dSpriteAnimator not found.");
                return;
            }

            animator.enabled = true;
            animator.Play("idle");
        }

		private void Awake()
		{
			player_transform_ = transform;
            enabled = false;
		}

		/// <summary>
		/// With max_timer 10, frames with timer_ 1 to 9 move the player a tenth of the way per
		/// frame, so timer_ 5 puts it halfway. At 10 it snaps to the end point, 5 units lower in z,
		/// and turns itself off.
		/// </summary>
		private void Update()
		{
			timer_++;

			if (timer_ < max_timer)
			{
				player_transform_.position = start_position_ + (end_position_ - start_position_) * timer_ / max_timer;

				if (timer_ == max_timer - 1)
				{
					is_moving = false;
				}
			}
			else
			{
				player_transform_.position = new Vector3(end_position_.x, end_position_.y, end_position_.z - 5.0f);

				enabled = false;
			}
		}

		private void OnDestroy()
		{
			if (asset_bundle_ != null)
			{
				asset_bundle_.Dispose();
			}
		}
	}
}
