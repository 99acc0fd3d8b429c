using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using ellania;

namespace ellania.Tutorial
{
    /// <summary>
    /// Downloads the "adv" asset bundle for one character image and shows it through an
    /// AdventureImageObject, retrying once the player confirms an error popup. Download stores the
    /// id and starts AssetBundleManager.Load. On success the image loads from a path built from the
    /// id, and the object is activated and marked loaded. On failure a popup opens with an OK
    /// button, which disposes the image, hides it and calls Download again with the same id.
    /// </summary>
    public class TutorialImage : MonoBehaviour
    {
        /// <summary>
        /// 非圧縮アドベンチャー背景オブジェクト.
        /// </summary>
        [SerializeField]
        private AdventureImageObject adventure_image_object_;

        /// <summary>
        /// ロード中かどうか
        /// </summary>
        private bool loading_ = false;

        /// <summary>
        /// 画像ID
        /// </summary>
        private int image_id_ = -1;

        /// <summary>
        /// Text shown in the download failure popup, set in the inspector.
        /// </summary>
        [SerializeField]
        private string download_error_message_ = string.Empty;

        public void Download(int in_image_id)
        {
            image_id_ = in_image_id;

            // The key joins "character" to the raw id and the value pads the id to eight digits,
            // so 42 gives key "character42" and value "00000042".
            var url_parameters = new Dictionary<string, object> { { "character" + image_id_, image_id_.ToString("D8") } };

            // アセットダウンロード
            AssetBundleManager.Load("adv", url_parameters, _downloadSuccess, _downloadFailure);
        }
        
        /// <summary>
        /// 終了.
        /// </summary>
        public void Desponce()
        {
            adventure_image_object_.Dispose();
            gameObject.SetActive(false);

            loading_ = false;
        }

        /// <summary>
        /// ロード完了してるかどうか
        /// </summary>
        public bool IsLoadEnd()
        {
            return loading_;
        }

        /// <summary>
        /// ダウンロード完了コールバック.
        /// </summary>
        private void _downloadSuccess()
        {
            // Uses the same eight-digit padding, for example 42 gives
            // "Assets/Bundles/adv/characters/adv00000042.pvr".
            string asset_bundle_name = "Assets/Bundles/adv/characters/" + "adv" + image_id_.ToString("D8") + ".pvr";
            adventure_image_object_.load(asset_bundle_name, image_id_);
            gameObject.SetActive(true);

            loading_ = true;
        }

        /// <summary>
        /// ダウンロード失敗コールバック.
        /// </summary>
        private void _downloadFailure()
        {
            List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>> lists = new List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();
            lists.Add(new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.OK, _pushCallback));

            GameSystem.instance.popup_window.Open(download_error_message_, lists);
            // Cleared here so IsLoadEnd reports false while the error popup is open.
            loading_ = false;
        }

        /// <summary>
        /// 完了時のコールバック.
        /// </summary>
        private void _pushCallback(tk2dButton in_source)
        {
            // Disposing and hiding first keeps the object inactive until the retried download
            // succeeds and activates it again.
            Desponce();
            Download(image_id_);
        }
    }
}
