/*
 * Marks one slot as current: every sprite in the list is set to sprite_name plus "1", then the
 * sprite at in_num is switched to sprite_name plus "0".
 */
using UnityEngine;
using System.Collections.Generic;

namespace ellania.BattlePiece
{
	public class BattlePieceEquipSlot : MonoBehaviour
	{
		#region Member Variables
		[SerializeField]
		private List<tk2dSprite> slot_sprite_list_ = new List<tk2dSprite>();
		[SerializeField]
		string	sprite_name = "masek_icon_window";

		#endregion

		#region Public Method
		/// <summary>
		/// in_num must be a valid index into slot_sprite_list_; otherwise the indexer throws after
		/// every sprite has already been reset.
		/// </summary>
		public void setSlotNumber( int in_num )
		{
			foreach( tk2dSprite slot in slot_sprite_list_ ){
				slot.spriteId = slot.GetSpriteIdByName( sprite_name + "1" );
			}
			slot_sprite_list_[in_num].spriteId = slot_sprite_list_[in_num].GetSpriteIdByName( sprite_name + "0" );
		}
		#endregion
	}
}
