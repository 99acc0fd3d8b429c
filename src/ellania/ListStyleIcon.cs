/*
 * An icon for a character style. setStyle maps the style to a style sprite name and a frame
 * colour, then sets both sprites by name. A press sends the icon to owner as _pushStyleIcon.
 */
using UnityEngine;

namespace ellania
{
	public class ListStyleIcon : BaseIcon
	{
		[SerializeField] private BoxCollider icon_collider_ = null;

		public GameObject owner { get; set; }

		public BoxCollider icon_collider { get { return icon_collider_; } }

		public void setStyle(CharacterStyle in_character_style)
		{
			string	style_path = string.Empty;
			string	frame_path = string.Empty;

			switch(in_character_style)
			{
			case CharacterStyle.kFighter:
				style_path = "attacker";
				frame_path = "red";
				break;
			case CharacterStyle.kBlocker:
				style_path = "blocker";
				frame_path = "blue";
				break;
			case CharacterStyle.kMage:
				style_path = "mage";
				frame_path = "yellow";
				break;
			case CharacterStyle.kSpecial:
				style_path = "special";
				frame_path = "purple";
				break;
			// Any other style shows the attacker sprite in an empty frame.
			default:
				style_path = "attacker";
					frame_path = "empty";
				break;
			}


			// main_ is fetched on every call, so this icon needs no load callback before setting
			// its sprite.
			main_		= main_object_.GetComponent<tk2dSprite>();
			main_.spriteId = main_.GetSpriteIdByName("style_icon_" + style_path);
			frame_.spriteId	= frame_.GetSpriteIdByName("party_slot_slot_" + frame_path);
		}

		void _push()
		{
			if(owner != null)
			{
				owner.SendMessage("_pushStyleIcon", this);
			}
			else
			{
				Debug.LogWarning("owner not found...");
			}
		}

	}
}
