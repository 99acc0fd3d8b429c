/*
 * Picks a character's class icon by using the enum's integer value as an index into four sprite
 * names.
 */
using UnityEngine;

namespace ellania.Battle
{
	public static class Utility
	{
		public static void SetCharacterClassSprite( tk2dSprite sprite, CharacterClass character_class )
		{
			string[] class_sprite_names = new string[]
			{
				"class_fencer",
				"class_defender",
				"class_grappler",
				"class_healer",
			};
			
			sprite.spriteId = sprite.GetSpriteIdByName( class_sprite_names[ (int)character_class ] );
		}
		
	}
}
