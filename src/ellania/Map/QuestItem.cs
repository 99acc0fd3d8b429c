/*
 * Renders one quest row on the map and keeps its time limit counting down. setItem resets every
 * optional part, picks the window sprite by quest type, and then takes one of two layouts.
 * Main-story, XSS and character quests, and free or event quests with no missions, show step
 * markers and a bonus icon. All other quests show one crown per mission, plus a live time limit
 * when the quest has an end time. Update refreshes the countdown on a wait chosen by _timeLimit.
 * Clicking a row makes it the selected quest and sends Select.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace ellania.Map
{
    public class QuestItem : BaseItem<QuestData>
    {
        /// <summary>
        /// Height reported through getHeight; it is 300 unless changed in the inspector.
        /// </summary>
        [SerializeField]
        private int height_ = 300;
        public override int getHeight()
        {
            return height_;
        }

        [SerializeField]private tk2dSprite quest_type_window_;
        [SerializeField]private TextMesh name_;
        [SerializeField]private TextMesh ap_;
        [SerializeField]private tk2dSprite sprite_mask_;
        
        [SerializeField]private TextMesh difficulty_;
        [SerializeField]
        private TextMesh story_progress_;
        
        [SerializeField]
        private GameObject time_limit_frame_;
        [SerializeField]
        private TextMesh time_limit_;
        
        [SerializeField]private GameObject type_main_object_;
        /// <summary>
        /// Step markers indexed by step; setItem shows the first step_max of them, so the array
        /// must be at least that long.
        /// </summary>
        [SerializeField]private tk2dSprite[] type_main_advance_maker_;
        
        [SerializeField]private GameObject type_free_object_;
        /// <summary>
        /// One crown per mission, filled in mission order; the array needs at least as many entries
        /// as the quest has missions.
        /// </summary>
        [SerializeField]private MapQuestMissionCrown[] map_quest_mission_clown_list_;
        
        [SerializeField]private GameObject type_character_object_;
        [SerializeField]private ItemIcon character_item_icon_;
        [SerializeField]private QuestBonusIcon quest_bonus_icon_;
        [SerializeField]
        private BoxCollider2D quest_frame_collider_;
        [SerializeField]
        private BoxCollider2D infomation_icon_collider_;

        /// <summary>
        /// Set in the inspector, not by setItem. It only decides whether _pushInfomation sends the
        /// party Detail event or the quest Detail event.
        /// </summary>
        [SerializeField]
        private bool is_party_;
        
        private QuestData quest_data_;
        
        public QuestData getQuestData()
        {
            return quest_data_;
        }
        
        public bool isParty()
        {
            return is_party_;
        }

        /// <summary>
        /// Every optional part is hidden and the countdown is stopped first, so nothing shown for
        /// an earlier quest stays visible on this row.
        /// </summary>
        public override void setItem(QuestData in_item)
        {
            quest_data_ = in_item;
            
            type_free_object_.SetActive(false);
            type_main_object_.SetActive(false);
            type_character_object_.SetActive(false);
            story_progress_.gameObject.SetActive(false);
            quest_bonus_icon_.gameObject.SetActive(false);
            time_limit_frame_.SetActive(false);
            is_time_update_ = false;
            
            quest_type_window_.spriteId = quest_type_window_.GetSpriteIdByName(_getWindowName(quest_data_.type));
            
            bool is_party = false;
            // A free or event quest with no missions is drawn like a main-story row (step markers
            // and bonus) instead of a mission-crown row.
            if ((quest_data_.type == GameDef.QUEST_TYPE_FREE || quest_data_.type == GameDef.QUEST_TYPE_EVENT) && quest_data_.mission.Length == 0)
                is_party = true;
            
            // The sprite on the character object changes only for XSS and character quests; the
            // other layouts leave whatever it already held.
            tk2dSprite sprite = type_character_object_.GetComponent<tk2dSprite>();
            if ((quest_data_.type == MapData.QuestListData.XSSQUEST) || (quest_data_.type == MapData.QuestListData.CHARACTER) || (quest_data_.type == MapData.QuestListData.MAINSTORY) || is_party)
            {
                switch (quest_data_.type)
                {
                    case MapData.QuestListData.XSSQUEST:
                        sprite.spriteId = sprite.GetSpriteIdByName("map_quest_win_caltavan_0");
                        type_main_object_.SetActive(true);
                        type_character_object_.SetActive(true);
                        character_item_icon_.setItem(GameDef.PRIZE_TYPE_CHARACTER, quest_data_.character_id);
                        break;
                    case MapData.QuestListData.CHARACTER:
                        sprite.spriteId = sprite.GetSpriteIdByName("map_quest_win_character_0");
                        type_main_object_.SetActive(true);
                        type_character_object_.SetActive(true);
                        character_item_icon_.setItem(GameDef.PRIZE_TYPE_CHARACTER, quest_data_.character_id);
                        break;
                    case MapData.QuestListData.MAINSTORY:
                        type_main_object_.SetActive(true);
                        story_progress_.gameObject.SetActive(true);
                        story_progress_.text = quest_data_.chapter + "-" +quest_data_.sequence;
                        break;    
                }
                
                // All markers are hidden, the first step_max are shown, and the first step_now get
                // the advanced sprite. For step_max 3 and step_now 1, three markers show and only
                // the first is advanced. Markers past step_now keep their current sprite, which
                // OnDisable resets to the background sprite.
                _makerEnable(false);
                for(int i = 0;i < quest_data_.step_max;i++)
                {
                    type_main_advance_maker_[i].gameObject.SetActive(true);
                }
                for(int l = 0;l < quest_data_.step_now;l++)
                {
                    type_main_advance_maker_[l].spriteId = type_main_advance_maker_[l].GetSpriteIdByName("map_quest_advanced");
                }

                // A prize type of none means no bonus, so the icon stays hidden.
                if (quest_data_.prize.type != GameDef.PRIZE_TYPE_NONE)
                {
                    quest_bonus_icon_.gameObject.SetActive(true);
                    quest_bonus_icon_.setIcon(quest_data_.prize);
                }
            }
            else
            {
                // Mission layout: crown i shows mission i as cleared only when that mission's
                // is_clear is exactly 1.
                type_free_object_.SetActive(true);
                
                int i = 0;
                foreach (var mission in quest_data_.mission)
                {
                    map_quest_mission_clown_list_[i].setMissionClear(mission.is_clear == 1);
                    i++;
                }
                
                // An end of 0 means the quest has no time limit. Otherwise the label is drawn now
                // and Update keeps refreshing it from end_time_.
                if (quest_data_.end != 0)
                {
                    _timeLimit(quest_data_.end);
                    
                    end_time_ = quest_data_.end;
                    is_time_update_ = true;
                }
            }
            
            name_.text = quest_data_.name;
            difficulty_.text = quest_data_.level.ToString();
            ap_.text = string.Empty + quest_data_.ap;
            
            // The row counts as open only when quest_id is zero or more and is_open is nonzero. A
            // quest_id of -1 always gets the dark mask, even if is_open is set.
            bool can_start = ((!(quest_data_.quest_id < 0)) && (quest_data_.is_open != 0));
            sprite_mask_.gameObject.SetActive(!can_start);
        }
        
        public void setQuestFrameColliderEnable(bool in_enabled)
        {
            quest_frame_collider_.enabled = in_enabled;
        }
        public void setMissionInfoColliderEnable(bool in_enabled){
            infomation_icon_collider_.enabled = in_enabled;
        }
        
        protected override void onClick()
        {
            _push();
        }

        #region TimeLimitFollow

        /// <summary>
        /// Seconds since the last countdown refresh, compared against update_time_, the wait that
        /// _timeLimit sets before the next refresh.
        /// </summary>
        private float timer_;
        private float update_time_;
        private long end_time_;
        private bool is_time_update_;
        
        /// <summary>
        /// The countdown runs only while is_time_update_ is set; an update_time_ of 0 makes the
        /// label refresh every frame.
        /// </summary>
        void Update()
        {
            if(is_time_update_)
            {
                timer_ += Time.deltaTime;
                if(timer_ >= update_time_)
                {
                    _timeLimit(end_time_);
                    timer_ = 0f;
                }
            }
        }

        /// <summary>
        /// When the row is disabled, this stops the countdown, hides its frame, and puts the first
        /// step_now markers back to the background sprite that setItem replaced.
        /// </summary>
        void OnDisable()
        {
            if (quest_data_ != null) {
                for (int i = 0; i < quest_data_.step_now; i++) {
                    type_main_advance_maker_[i].spriteId = type_main_advance_maker_[i].GetSpriteIdByName ("map_quest_advanced_background");
                }
            }
            time_limit_frame_.SetActive(false);
            is_time_update_ = false;
        }

        #endregion

        #region MapSE
        
        /// <summary>
        /// current_quest_data is set before the Select event so handlers of that event see this
        /// row's quest; MapFriendConnectState also reads its quest_id from that property.
        /// </summary>
        private void _push()
        {
            Singleton<MapMain>.instance.playSe("select");

            Singleton<MapMain>.instance.quest_list.current_quest_data = quest_data_;

            Singleton<MapMain>.instance.sendEventQuest("Select");
        }

        /// <summary>
        /// Selects the quest in the same way as _push. When is_party_ is set it sends Detail to the
        /// party machine and returns; only the quest path first turns off the quest list's scroll
        /// collider.
        /// </summary>
        private void _pushInfomation()
        {
            Singleton<MapMain>.instance.playSe("select");

            Singleton<MapMain>.instance.quest_list.current_quest_data = quest_data_;
            
            if (is_party_)
            {
                Singleton<MapMain>.instance.sendEventParty("Detail");
                return;
            }

            Singleton<MapMain>.instance.quest_list.scroll_collider.enabled = false;
            Singleton<MapMain>.instance.sendEventQuest("Detail");
        }
        
        #endregion

        //データ処理や時間制限処理
        #region Methods

        private string _getWindowName(int in_type)
        {
            // Character and main-story quests get their own window sprites; every other type, XSS
            // and event included, gets the free window.
            string return_name = "quest_windows/map_quest_win_";

            switch (in_type)
            {
                case MapData.QuestListData.CHARACTER:
                    return_name += "character";
                    break;
                case MapData.QuestListData.MAINSTORY:
                    return_name += "mainstory";
                    break;
                default:
                    return_name += "free";
                    break;
            }

            return return_name;
        }

        private void _timeLimit(long in_end_limit_time)
        {
            time_limit_frame_.SetActive(true);
            
            TimeLimitCalculation calc = new TimeLimitCalculation();

            DateTime now = DateTime.UtcNow;
            DateTime end = calc.utc_time_default.AddSeconds(in_end_limit_time);

            TimeSpan remaining = end.Subtract(now);
            
            // end is read as seconds after calc.utc_time_default and compared with the current UTC
            // time. With an hour or more left, the label shows calc.getTimeLimit text, and the
            // next refresh waits out the minutes and seconds beyond whole hours. For 2h15m30s left
            // that wait is 15*60+30 = 930 seconds, so the refresh lands on 2h00m00s.
            if (remaining.TotalHours >= 1)
            {
                //時間表示から分表示
                update_time_ = remaining.Minutes * 60f + remaining.Seconds;
                time_limit_.text = calc.getTimeLimit(in_end_limit_time);
            }
            else
            {
                //分をカウントダウン
                int minutes;
                int seconds;
                // Under an hour, the rest is split into minutes and seconds and shown as minutes
                // plus seconds, or as seconds alone in the last minute. update_time_ is set to 0,
                // so Update refreshes the label every frame.
                calc.getTimeCountDown(in_end_limit_time, 60, out minutes, out seconds);
                if (minutes > 0)
                {
                    time_limit_.text = minutes + "分" + seconds + "秒";
                }
                else
                {
                    time_limit_.text = seconds + "秒";
                    // At zero seconds the quest is treated as expired: the mask shows, the row
                    // frame stops taking clicks, and the countdown stops.
                    if (seconds <= 0)
                    {
                        sprite_mask_.gameObject.SetActive(true);
                        quest_frame_collider_.enabled = false;
                        is_time_update_ = false;
                    }
                }
                update_time_ = 0f;
            }
            
        }

        private void _makerEnable(bool in_enable)
        {
            foreach (var make in type_main_advance_maker_)
            {
                make.gameObject.SetActive(in_enable);
            }
        }

        //退避
        private void _adoidanceAOTCompileError()
        {
            List<KeyValuePair<QuestData,Transform>> a = new List<KeyValuePair<QuestData, Transform>>();
        }
        #endregion
    }
}
