/*
 * A tab button that records its selected state and swaps its tk2d sprite between the on and off
 * names, while exposing the tk2dUIItem's enabled flag separately.
 */
using UnityEngine;

namespace ellania{
	namespace Boss {
		public class BossInfoTabButton : MonoBehaviour {
			[SerializeField]
			tk2dSprite image_;
			[SerializeField]
			tk2dUIItem item_;
			[SerializeField]
			string image_name_on_ = string.Empty;
			[SerializeField]
			string image_name_off_ = string.Empty;
			bool is_enabled_;
			public bool item_enabled
			{
				get
				{
					return item_.enabled;
				}
				set
				{
					item_.enabled = value;
				}
			}
			public bool is_enabled
			{
				get
				{
					return is_enabled_;
				}
				set
				{
					is_enabled_ = value;
				}
			}

			/// <summary>
			/// The selected state and input enablement are independent: this changes only the image
			/// and is_enabled.
			/// </summary>
			public void setButtonImage(bool in_enabled)
			{
				is_enabled_ = in_enabled;

				string img = in_enabled ? image_name_on_ : image_name_off_;
				image_.spriteId = image_.GetSpriteIdByName( img );
			}

		}
	}
}
