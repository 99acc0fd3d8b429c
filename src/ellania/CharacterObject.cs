/*
 * Loads a character image from the adv asset bundle and keeps the loaded bundle so that Dispose
 * can unload it. load requests the bundle with a character tag, and loadTexture then reads the
 * bundle file by path and applies it. is_load reports true only after loadTexture has run.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ellania {
    public class CharacterObject : AssetbundleImageObject {
        private int character_id_ = 0;
        private bool is_load_ = false;
        private AssetBundle l_asset;

        // =================================================================== //
        // isAccseer

        /// <summary>
        /// characterのロードが完了しているかよう判定する。
        /// </summary>
        /// <returns></returns>
        public bool is_load {
            get { return is_load_; }
        }

        public void load(int in_character_id) {
            load(in_character_id, loadTexture, null);
        }

        /// <summary>
        /// アセットバンドルを解析する
        /// </summary>
        public void load(int in_character_id, System.Action in_success_action, System.Action in_failure_action) {
            is_load_ = false;
            character_id_ = in_character_id;

            // キャラ画像に例外属性が必要なため、タグを作る
            Dictionary<string, object> md = new Dictionary<string, object>();
            // D8 pads the id to eight digits, so 42 becomes 00000042; loadTexture's path uses the
            // same form.
            md.Add("character", character_id_.ToString("D8"));
            AssetBundleManager.Load("adv", md, in_success_action, in_failure_action);
        }

        public void loadTexture() {
            string filepath = "Assets/Bundles/adv/characters/adv" + character_id_.ToString("D8") + ".pvr";
            l_asset = AssetManager.LoadSync(filepath);
            loadTexture(l_asset);
            is_load_ = true;
        }

        override public void Dispose() {
            // キャラ画像っぽいのはなるべくアンロードする。
            if (l_asset != null) {
                // Unload(true) also unloads the objects loaded from the bundle, and the field is
                // cleared so that a second Dispose skips this step.
                l_asset.Unload(true);
                l_asset = null;
            }
            base.Dispose();
        }
    }
}
