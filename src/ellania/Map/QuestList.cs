/*
 * Holds the map's quest list: the current area's quests, the quest the player picked, and the UI
 * pieces around the list. QuestItem._push writes current_quest_data, and connection states read it
 * back. sortQuestList reorders current_quest_data_list by type group. setColliderEnable switches
 * input on or off for every created row and for the list's own UI items together.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ellania.Map
{
    public class QuestList : BaseList<QuestData>
    {
        /// <summary>
        /// Name plate animation exposed through name_plate; MapFriendConnectState moves it to point
        /// 0.
        /// </summary>
        [SerializeField]
        private PointMoveAnimation name_plate_;

        [SerializeField]
        private TextMesh place_name_;
        
        [SerializeField]
        private BoxCollider2D scroll_collider_;
        [SerializeField]
        private tk2dUIItem quest_item_;
        [SerializeField]
        private tk2dUIItem scroll_item_;

        /// <summary>
        /// The selected quest; it is null until a row sets it.
        /// </summary>
        private QuestData current_quest_data_;
        public QuestData current_quest_data {
            get
            {
                return current_quest_data_;
            }
            set
            {
                current_quest_data_ = value;
            } 
        }
        /// <summary>
        /// The area's quests in display order; sortQuestList replaces this reference with a new
        /// list.
        /// </summary>
        private List<QuestData> current_quest_data_list_ = new List<QuestData>();
        public List<QuestData> current_quest_data_list {
            get
            {
                return current_quest_data_list_;
            }
            set
            {
                current_quest_data_list_ = value;
            } 
        }

        public PointMoveAnimation name_plate {
            get
            {
                return name_plate_;
            }
        }
        
        public BoxCollider2D scroll_collider
        {
            get
            {
                return scroll_collider_;
            }
        }

        /// <summary>
        /// Each created row's transform must carry a QuestItem, because both of its colliders are
        /// toggled through that component.
        /// </summary>
        public void setColliderEnable(bool in_enabled)
        {
            foreach (KeyValuePair<QuestData,Transform> item in item_object_list)
            {
                var quest = item.Value.GetComponent<QuestItem>();
                quest.setQuestFrameColliderEnable(in_enabled);
                quest.setMissionInfoColliderEnable(in_enabled);
            }
            quest_item_.enabled = in_enabled;
            scroll_item_.enabled = in_enabled;
        }

        /// <summary>
        /// Rebuilds the order as main story, XSS, event, character, then free, other, side and sub
        /// quests, keeping the input order inside each group. For example, [free A, main B, event
        /// C, main D] becomes [B, D, C, A]. Quests whose type fits none of these groups are
        /// dropped. Existing row objects on MapMain's quest list are deleted first, and this method
        /// creates no new ones.
        /// </summary>
        public void sortQuestList()
        {
            List<QuestData> sort_list = new List<QuestData>();
            if(MapMain.instance.quest_list.item_object_list.Count != 0)
                MapMain.instance.quest_list.deleteItemList();
            
            sort_list.AddRange(_sortMainStoryQuest(current_quest_data_list_));
            sort_list.AddRange(_sortXssQuest(current_quest_data_list_));
            sort_list.AddRange(_sortEventQuest(current_quest_data_list_));
            sort_list.AddRange(_sortCharacterQuest(current_quest_data_list_));
            sort_list.AddRange(_sortFreeQuest(current_quest_data_list_));
            
            // Clear empties the old list object itself, so any other holder of that reference,
            // such as a list passed in through the setter, also ends up empty.
            current_quest_data_list_.Clear();
            current_quest_data_list_ = sort_list;
        }

        public void setPlaceName(string in_place_name)
        {
            place_name_.text = in_place_name;
        }
        
        #region SortQuestList
        /// <summary>
        /// Each filter below walks the list once and returns the matching quests in their original
        /// order.
        /// </summary>
        private List<QuestData> _sortMainStoryQuest(List<QuestData> in_quest_data_list)
        {
            List<QuestData> sort_list = new List<QuestData>();
            foreach (var quest_data in in_quest_data_list)
            {
                if(quest_data.type == MapData.QuestListData.MAINSTORY)
                {
                    sort_list.Add(quest_data);
                }
            }
            return sort_list;
        }
        
        private List<QuestData> _sortXssQuest(List<QuestData> in_quest_data_list)
        {
            List<QuestData> sort_list = new List<QuestData>();
            foreach (var quest_data in in_quest_data_list)
            {
                if(quest_data.type == MapData.QuestListData.XSSQUEST)
                {
                    sort_list.Add(quest_data);
                }
            }
            return sort_list;
        }

        private List<QuestData> _sortEventQuest(List<QuestData> in_quest_data_list)
        {
            List<QuestData> sort_list = new List<QuestData>();
            foreach (var quest_data in in_quest_data_list)
            {
                if(quest_data.type == MapData.QuestListData.EVENT)
                {
                    sort_list.Add(quest_data);
                }
            }
            return sort_list;
        }

        private List<QuestData> _sortCharacterQuest(List<QuestData> in_quest_data_list)
        {
            List<QuestData> sort_list = new List<QuestData>();
            foreach (var quest_data in in_quest_data_list)
            {
                if(quest_data.type == MapData.QuestListData.CHARACTER)
                {
                    sort_list.Add(quest_data);
                }
            }
            return sort_list;
        }

        private List<QuestData> _sortFreeQuest(List<QuestData> in_quest_data_list)
        {
            List<QuestData> sort_list = new List<QuestData>();
            foreach (var quest_data in in_quest_data_list)
            {
                // Other, sub and side quests count as free quests here too.
                if(quest_data.type == GameDef.QUEST_TYPE_FREE
                   ||quest_data.type == GameDef.QUEST_TYPE_OTHER
                   ||quest_data.type == GameDef.QUEST_TYPE_SIDE
                   ||quest_data.type == GameDef.QUEST_TYPE_SUB)
                {
                    sort_list.Add(quest_data);
                }
            }
            return sort_list;
        }
        #endregion
    }
}
