/*
 * Shows a tutorial popup with a character image from the "adv" asset bundle and walks it through
 * open, wait, close and end steps. open records the type and requests the bundle; only on success
 * is the image loaded, Update enabled, the scale animation played and the button shown. Update
 * waits for the open animation, then, after _push reverses it, unloads the bundle and reaches
 * kEnd, which isClose reports. A failed download shows an error popup whose OK unloads and
 * retries.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ellania.Tutorial
{
    public class TutorialPopupWindow : MonoBehaviour
    {
        [SerializeField]
        private ScaleAnimation scale_animation_ = null;
        [SerializeField]
        private AdventureImageObject adventure_image_object_ = null;
        [SerializeField]
        private tk2dUIItem button_ = null;
        [SerializeField]
        private AudioClip ok_se_ = null;

        private PopType pop_type_;
        private PopupWindowStep step_;

        [SerializeField]
        private string download_error_message_ = string.Empty;

        /// <summary>
        /// Each member's ordinal is used as the character ID, Gasha as 0 through BattlePieceEquip
        /// as 11, so reordering changes which image loads.
        /// </summary>
        public enum PopType
        {
            Gasha,
            Setting,
            Training,
            Slot,
            BattlePieceTraining,
            Friend,
            Map,
            Awakening,
            Home,
            MapQuest,
            Pvp,
            BattlePieceEquip,
        }

        private enum PopupWindowStep
        {
            kOpen,
            kWait,
            kClose,
            kEnd,
        }
        
        public void open( PopType in_type)
        {
            step_ = PopupWindowStep.kOpen;
            pop_type_ = in_type;
            button_.gameObject.SetActive(false);

            _download();
        }

        public bool isClose() { return (step_ == PopupWindowStep.kEnd); }

        /// <summary>
        /// Update stays off until _downloadSuccess enables it, so kOpen is not checked before the
        /// animation starts.
        /// </summary>
        void Awake() { enabled = false; }
        
        void Update()
        {
            switch(step_)
            {
                case PopupWindowStep.kOpen:
                    if (scale_animation_.isEnd())
                    {
                        step_ = PopupWindowStep.kWait;
                    }
                break;

                case PopupWindowStep.kWait:
                    break;

                case PopupWindowStep.kClose:
                    if (scale_animation_.isEnd())
                    {
                        // Unloaded before kEnd, so once isClose returns true the bundle is already
                        // released.
                        _desponce();
                        step_ = PopupWindowStep.kEnd;
                    }
                    break;
            }
        }

        private int _getAssetbundleCharacterID( PopType in_type )
        {
            // Reads the field, not in_type; both callers pass pop_type_, so they agree. Example:
            // PopType.Map gives 6.
            return (int)pop_type_;
        }

        private void _download()
        {
            Dictionary<string, object> param_query = new Dictionary<string, object>();
            int character_id = _getAssetbundleCharacterID(pop_type_);
            Debug.Log("character id:" + character_id);
            // For ID 6 this adds key "character6" with value "00000006", since D8 zero-pads to
            // eight digits.
            param_query.Add("character" + character_id, character_id.ToString("D8")); 

            AssetBundleManager.Load("adv", param_query,
            _downloadSuccess, 
            _downloadFailure);
        }

        private void _downloadSuccess()
        {
            int id = _getAssetbundleCharacterID(pop_type_);
            // Uses the same D8 padding as the query; for ID 6 the path ends in adv00000006.pvr.
            string path = "Assets/Bundles/adv/characters/adv" + id.ToString("D8") + ".pvr";
            
            adventure_image_object_.load(path, id);
            enabled = true;
            scale_animation_.play();
            button_.gameObject.SetActive(true);
        }

        private void _downloadFailure()
        {
            List<System.Collections.Generic.KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>> button_list = new List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();
            button_list.Add(new System.Collections.Generic.KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(
                PopupWindow.ButtonType.OK, _pushCallback
            ));
            GameSystem.instance.popup_window.Open(download_error_message_, button_list);
        }

        private void _pushCallback(tk2dButton in_source)
        {
            // Unloads before retrying, and a failed retry opens the error popup again.
            _desponce();
            _download();
        }

        private void _desponce()
        {
            AssetBundleManager.Unload("adv");
        }
        /// <summary>
        /// Starts closing: the animation runs in reverse and Update waits in kClose for it to end.
        /// </summary>
        private void _push()
        {
            GameSystem.instance.audio_system.PlaySe(ok_se_);
            step_ = PopupWindowStep.kClose;
            scale_animation_.reverse();
        }
    }
}
