/*
 * Shows a character's style icon by reading job_type from the master character data and handing it
 * to CardUtility to choose the sprite.
 */
using UnityEngine;

namespace ellania.Map
{
	public class PartyCharacterElement : MonoBehaviour
	{
		[SerializeField]
		private tk2dSprite style_;

		// キャラの属性を設定
		public void setElement(int in_character_id)
		{
			CharacterBase character_base_data = GameSystem.master_storage.getCharacter(in_character_id);
			CardUtility.setCharacterStyleIconSprite(style_, (CharacterStyle)character_base_data.job_type);
		}

	}
}
