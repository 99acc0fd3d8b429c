/*
 * Event icon handler that sends the player to the map with fixed quest data for area 1, place 99,
 * while recording the next area as the selected one.
 */
using UnityEngine;

using ellania;
using ellania.Portal;



namespace ellania.Home {
    public class EventIconItem : FeatureReleaseIconBase{

        void _push() {
            int     area_id     = Singleton< HomeMain>.instance.area_place_manager.next_area_id;
            if (area_id <= 0) {
                // Area ids of 0 or below fall back to 1; this value goes only to select_area_id_,
                // not to the quest data.
                area_id = 1;
            }
            MapCharacterQuestData data          = new MapCharacterQuestData();

            data.area_id_  = 1;
            data.place_id_ = 99;

            GameSystem.instance.game_data.select_area_id_ = area_id;

            Singleton< HomeMain>.instance.setNextSceneParameter( data);
            Singleton< HomeMain>.instance.goToMap();
        }
    }
}
