/*
 * Slides a shown character along x to a given position. init reads the character's current local
 * position and the target x and stores the distance between them. Each update advances the frame
 * and places the character linearly between the two points, snapping exactly to the target once
 * the frame reaches adventure_animation_frame_max_.
 */
using UnityEngine;

namespace ellania.Adventure
{
	public class AdventureCommand_Move : IAdventureCommand
	{
		Transform character_transform_ = null;
		Vector3 base_position_ = Vector3.zero;
		Vector3 stop_position_ = Vector3.zero;


		float move_x_ = 0;
		float frame_ = 0;

		public AdventureCommand_Move()
		{
			
		}
		
		public void init(AdventureSystemMain in_owner, string in_param1, string in_param2)
		{
			GameObject chara = in_owner.charactor_field.getCharactor(int.Parse(in_param1)).gameObject;

			character_transform_ = chara.transform;

			base_position_ = character_transform_.localPosition;

			stop_position_ = new Vector3(float.Parse (in_param2, System.Globalization.CultureInfo.InvariantCulture), 0, 0);

			move_x_ = stop_position_.x - base_position_.x;

			frame_ = 0;
		}
		
		public void update()
		{
			frame_ += AdventureUtility.adventure_animation_speed;

			if (AdventureUtility.adventure_animation_frame_max_ <= frame_)
			{
				character_transform_.localPosition = stop_position_;
				return;
			}

			// This adds a linear share of the distance. For example, with a maximum of 30 at frame
			// 15, half of move_x_ is added to the start x. The next line sets y and z to zero.
			float move = move_x_ * Mathf.Clamp(frame_, 0, AdventureUtility.adventure_animation_frame_max_ ) / AdventureUtility.adventure_animation_frame_max_;

			character_transform_.localPosition = new Vector3(base_position_.x + move, 0, 0);
		}
		
		public bool trigger()
		{
			return AdventureUtility.adventure_animation_frame_max_ < frame_;

		}
		
		public void final()
		{
		}
	}

}
