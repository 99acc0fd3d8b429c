/*
 * Asset holding one banner's settings: area and place ids, name, type, link URL and image path.
 */
using UnityEngine;

using ellania.Portal;



namespace ellania.Portal {
    public class BannerData : ScriptableObject {
        public int    place_id_   = 0;
        public int    area_id_    = 0;
        public string name_       = string.Empty;
        public string type_       = string.Empty;
        public string url_        = string.Empty;
        public string image_path_ = string.Empty;
    }
}
