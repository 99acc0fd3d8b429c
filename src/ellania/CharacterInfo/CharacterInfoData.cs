/*
 * Parameters for the character info screen. Construction also records the currently loaded scene
 * name and the scene manager's current parameter in prev_scene and prev_param.
 */
using UnityEngine;

namespace ellania.CharacterInfo
{
    public class CharacterInfoData
    {
        public enum Mode
        {
            Normal,
            View,
            Ability,
            FriendView,
			DictionaryView,
            AwakeningView,
        }
        public Mode mode;
        public CardData temp_card_data;
        public int ability_id;
        public string prev_scene;
        public object prev_param;
        public CharacterInfoData()
        {
            prev_scene = Application.loadedLevelName;
            prev_param = GameSystem.scene_manager.getParameter();
        }
    }
}
