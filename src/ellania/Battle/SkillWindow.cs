/*
 * Fills three text meshes with a character's skill name, level and description; the level is
 * padded to two characters, so level 5 shows as "LV. 5".
 */
using UnityEngine;

namespace ellania.Battle
{
	public class SkillWindow : MonoBehaviour
	{
		[SerializeField]
		private TextMesh name_;
		
		[SerializeField]
		private TextMesh level_;
		
		[SerializeField]
		private TextMesh description_;
		
		public void Set( CharacterData data )
		{
			name_.text			= data.skill_name_;
			level_.text			= "LV." + data.skill_level_.ToString().PadLeft( 2, ' ' );
			description_.text	= data.skill_description_;
		}
	}
}
