/*
 * Holds one result cell's icon sprite and its layout size; BattleResultItemCtrl reads the size to
 * space windows and items.
 */
using System;
using UnityEngine;

namespace ellania.Battle
{
	public class BattleResultItem : MonoBehaviour
	{
        [SerializeField]
        private tk2dSprite icon_;

        [SerializeField]
        private Int32 height_ = 240;

        [SerializeField]
        private Int32 width_ = 640;

        public int getHeight()
        {
            return height_;
        }
        public int getWidth()
        {
            return width_;
        }

		public void SetIconSprite(int sprite_id)
		{
            // Ids of 31 and above leave the icon unchanged. Lower ids map to a two-digit name; for
            // example, 7 gives item_icon_07.
            if (sprite_id < 31)
            {
                String id = "item_icon_" + sprite_id.ToString("D2");
                icon_.spriteId = icon_.GetSpriteIdByName(id);
            }
		}

 	}
}
