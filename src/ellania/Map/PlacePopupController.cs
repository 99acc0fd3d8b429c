/*
 * Manages the popups attached to a place. addPlacePopupData spawns a popup object from the field
 * for each entry and parents it here. Update cycles which popup's icon is shown, advancing every
 * change_time_ seconds and wrapping to the first, with only one icon active at a time. openWindow
 * dims the scene and opens every popup window stacked vertically, closeWindow restores the fade
 * and closes them all, and OnDestroy disposes every popup object.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace ellania.Map
{
    public class PlacePopupController : MonoBehaviour
    {
        [SerializeField]
        private int window_height_ = 200;
        [SerializeField]
        private float change_time_ = 5.0f;

        /// <summary>
        /// Accumulates frame time in Update and is reset to 0 on each icon change, so any time
        /// beyond change_time_ is dropped.
        /// </summary>
        float animation_timer_;
        int current_index_;
        List<PlacePopupObject> place_popup_object_list_ = new List<PlacePopupObject>();

        public List<PlacePopupObject> place_popup_object_list { get { return place_popup_object_list_; } }


        public void addPlacePopupData(MapPlacePopup in_data, PlacePoint in_owner )
        {
            Debug.Log("popup name:" + in_data.place_id);
			Transform ppo_t = Singleton<MapMain>.instance.field.spawnPopup();
            ppo_t.parent = transform;
            ppo_t.localPosition = Vector3.zero;
            // The spawned popup and all its children take this controller's layer.
            ppo_t.gameObject.layer = gameObject.layer;
            ScriptHelper.SetLayerAllChildren(ppo_t, ppo_t.gameObject.layer);
            PlacePopupObject popup_object = ppo_t.GetComponent<PlacePopupObject>();
            popup_object.setPlacePopupData(in_data, in_owner);

            this.place_popup_object_list_.Add(popup_object);

            // Each add resets the visible icon to the first popup.
            _setPlacePopupIcon(0);
        }

        /// <summary>
        /// True while any popup window reports that it is animating.
        /// </summary>
        public bool isWindowAnimation()
        {
            bool is_anim = false;
            foreach (PlacePopupObject data in place_popup_object_list_)
            {
                if(data.popup_window.is_animation)
                {
                    is_anim = true;
                    break;
                }
            }

            return is_anim;
        }

        public void openWindow()
        {
            Singleton<MapMain>.instance.scene_fade.FadeAlphaTo(0.3f);
            
			int h = 0;
			// The offsets are centred on 0, using integer maths. With 3 popups and a height of
			// 200, h starts at 300 - 100 = 200, and the windows open at 200, 0 and -200. With 2
			// popups they open at 100 and -100.
			h = (place_popup_object_list_.Count) * window_height_ / 2 - window_height_/2;
            foreach (PlacePopupObject data in place_popup_object_list_)
            {
                data.popup_window.open(h);
				h -= window_height_;
            }
        }

        public void closeWindow()
        {
            Singleton<MapMain>.instance.scene_fade.Fadein();
            foreach (PlacePopupObject data in place_popup_object_list_)
            {
                data.popup_window.close();
            }
        }

        // 有効無効チェンジ
        public void setColliderEnable( bool in_enabled )
        {
            foreach (PlacePopupObject data in place_popup_object_list_)
            {
                data.collider2D.enabled = in_enabled;
            }
        }
        
        // Use this for initialization
        void Awake()
        {
            current_index_ = 0;
        }

        void Update()
        {
            // 要素がないならスルー
            if (place_popup_object_list_.Count <= 0)
            {
                return;
            }
            animation_timer_ += Time.deltaTime;

            // For example, with a change_time_ of 5 and 3 popups, the icons show in the order 0,
            // 1, 2, 0, changing every 5 seconds.
            if (change_time_ <= animation_timer_)
            {
                animation_timer_ = 0.0f;
                current_index_ += 1;
                if (place_popup_object_list_.Count <= current_index_)
                {
                    current_index_ = 0;
                }

                _setPlacePopupIcon(current_index_);
            }
        }

        void OnDestroy()
        {
            foreach (PlacePopupObject data in place_popup_object_list_)
            {
                // Each popup object is disposed before the list is emptied.
                data.Dispose();
            }
            place_popup_object_list_.Clear();
        }

        // ポップアップのアイコンを表示させる（同時に一つしか表示はしない）
        private void _setPlacePopupIcon(int in_index )
        {
            foreach (PlacePopupObject data in place_popup_object_list_)
            {
                data.popup_icon.gameObject.SetActive(false);    
            }
            // Every icon is hidden first so that only in_index shows, and in_index must be a valid
            // list index.
            place_popup_object_list_[in_index].popup_icon.gameObject.SetActive(true);
        }


    }
}
