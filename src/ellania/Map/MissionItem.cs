/*
 * Draws one mission row in a list: the prize icon, the mission title, a clear marker and a crown
 * sprite. setItem stores the MissionData and reads everything from its Mission. Any nonzero
 * is_clear counts as cleared, which turns on the clear object and selects the gold crown.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ellania.Map 
{
    public class MissionItem : BaseItem<MissionData>
    {
        /// <summary>
        /// Row height reported through getHeight; it is 300 unless changed in the inspector.
        /// </summary>
        [SerializeField]
        private int height_ = 300;
        public override int getHeight()
        {
            return height_;
        }

        [SerializeField]private ItemIcon icon_;
        [SerializeField]private TextMesh sentence_;
        [SerializeField]private GameObject mission_clear_;
        [SerializeField]private tk2dSprite mission_crown_;
        
        private MissionData mission_data_;

        public override void setItem(MissionData in_item)
        {
            mission_data_ = in_item;
            
            icon_.setItem(mission_data_.mission_.prize);
            sentence_.text = mission_data_.mission_.mission_title;
            bool is_clear = (mission_data_.mission_.is_clear != 0);
            mission_clear_.SetActive(is_clear);
            
            _setClearCrown(is_clear);
        }

        protected override void onClick()
        {
            
        }
        
        /// <summary>
        /// Builds the crown sprite name from a fixed prefix, ending in gold when cleared and hole
        /// otherwise, and looks that name up in the crown sprite's collection.
        /// </summary>
        private void _setClearCrown(bool in_is_clear)
        {
            string name = "quest_crown/map_quest_crown_";
            if(in_is_clear)
            {
                name += "gold";
            }
            else
            {
                name += "hole";
            }
            
            mission_crown_.spriteId = mission_crown_.GetSpriteIdByName(name);
        }

        private void _adoidanceAOTCompileError()
        {
            List<KeyValuePair<MissionData,Transform>> a = new List<KeyValuePair<MissionData, Transform>>();
        }
    }

}
