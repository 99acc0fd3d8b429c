/*
 * Picks a placeholder sprite for a dropped item or character. It builds a sprite name from the
 * category and id and looks the name up in the tk2d sprite collection.
 */
using System;
using UnityEngine;

namespace ellania.Battle
{
    public class BattleResultDropUnknownIcon : MonoBehaviour
    {
        public enum ItemCategory
        {
            Item = 0,
            Character = 1,
        }

        [SerializeField]
        private tk2dSprite sprite_;

        public void setUnknownIcon(ItemCategory in_category, int in_id)
        {
            String spr_name_ = String.Empty;

            if (in_category == ItemCategory.Item)
            {
                // Item ids outside 0–4 fall back to 0 unless they are 99; for example, 7 becomes
                // treasure0 while 99 stays treasure99.
                if ((in_id < 0 || in_id > 4) && in_id != 99)
                {
                    in_id = 0;
                }
                spr_name_ = "treasure" + in_id.ToString();
            }
            else  // ItemCategory.Character
            {
                if (in_id <= 0)
                {
                    in_id = 1;
                }
                // Character ids below 1 become 1 and are zero-padded to two digits, so 3 gives
                // item_icon_card03.
                spr_name_ = "item_icon_card" + in_id.ToString("D2");
            }

            sprite_.spriteId = sprite_.GetSpriteIdByName(spr_name_);
        }
    }
}
