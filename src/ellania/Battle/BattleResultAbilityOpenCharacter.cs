/*
 * Spawns a character display object from a pooled prefab under a root transform, loads it for a
 * given character id, and waits for asset bundles before loading its texture. Awake creates the
 * pool and registers the prefab, so CreateCharacterImage must run after Awake. A failed load sets
 * is_load_failed_ and opens a popup whose retry button loads again. The polling coroutine stays in
 * its loop until that flag is clear and AssetBundleManager is done. Then LoadSuccess loads the
 * texture, closes the loading indicator and sets is_load_end. Dispose hides and releases the
 * spawned object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ellania.Battle
{
    public class BattleResultAbilityOpenCharacter : MonoBehaviour
    {
        private PathologicalGames.SpawnPool spawn_pool_;
        private CharacterObject character_obj_;

        private int character_id_;

        private bool is_load_end_;
        /// <summary>
        /// Becomes true only in LoadSuccess and is never reset here, so callers can poll it to
        /// learn that the texture load has started and the loading indicator has closed.
        /// </summary>
        public bool is_load_end { get { return is_load_end_; } }

        /// <summary>
        /// Set by LoadFaild and cleared by PopupCallback. While it is true, IsAssetBundleLoad keeps
        /// waiting even when the bundle manager reports done.
        /// </summary>
        private bool is_load_failed_;

        [SerializeField]
        private GameObject character_prefab_;

        [SerializeField]
        private GameObject character_root_;

        public void CreateCharacterImage(int in_character_id)
        {
            this.character_id_ = in_character_id;

            // Spawn looks the entry up by the prefab's name, which matches the PrefabPool
            // registered from character_prefab_ in Awake.
            Transform trans = spawn_pool_.Spawn(character_prefab_.name);
            // The parent is set before position and scale, so the zero offset and the 0.7 scale
            // are relative to character_root_.
            trans.parent = character_root_.transform;
            trans.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
            trans.localScale = new Vector3(0.7f, 0.7f, 0.7f);

            character_obj_ = trans.GetComponent<CharacterObject>();

            // The indicator opened here is closed only in LoadSuccess, so it stays up across
            // failures and retries.
            GameSystem.instance.loading.StartShortLoading();

            // Only a failure callback is passed; success is detected by the polling coroutine, not
            // by load.
            character_obj_.load(character_id_, null, LoadFaild);

            // Polls for asset bundles and keeps waiting while a failure is pending; a retry from the
            // popup does not start a second poll.
            this.StartCoroutine(IsAssetBundleLoad(LoadSuccess));
        }

        public delegate void LoadCallback();
        /// <summary>
        /// Waits one frame at a time until AssetBundleManager.IsDone and no load failure is pending.
        /// The callback is called without a null check, so the default null would throw.
        /// </summary>
        private IEnumerator IsAssetBundleLoad(LoadCallback callback = null)
        {
            while (true)
            {
                if (AssetBundleManager.IsDone && !is_load_failed_)
                {
                    break;
                }

                yield return null;
            }

            callback();
        }

        public void Dispose()
        {
            if (character_obj_ != null)
            {
                character_obj_.gameObject.SetActive(false);

                // The object is deactivated before Dispose. Clearing the reference makes a second
                // call to this method skip the block.
                character_obj_.Dispose();
                character_obj_ = null;
            }
        }

        private void LoadSuccess()
        {
            Debug.LogWarning("----- Load Success -----");

            character_obj_.loadTexture();

            is_load_end_ = true;

            GameSystem.instance.loading.EndLoading();
        }

        private void LoadFaild()
        {
            Debug.LogWarning("----- Load Faild -----");

            is_load_failed_ = true;

            List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>> button_list = new List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();

            button_list.Add(new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.RETRY, PopupCallback));

            // Opens a popup with a single RETRY button wired to PopupCallback and a fixed message.
            GameSystem.instance.popup_window.Open("通信エラーが発生しました。", button_list);
        }

        private void PopupCallback(tk2dButton source)
        {
            // The flag is cleared before reloading, so the still-running IsAssetBundleLoad loop
            // can finish once bundles are done. If the reload fails again, LoadFaild sets the flag
            // back and reopens the popup.
            is_load_failed_ = false;
            character_obj_.load(character_id_, null, LoadFaild);
        }

        void Awake()
        {
            // Places the pool under this object at the local origin, then registers
            // character_prefab_ so CreateCharacterImage can spawn it by name.
            spawn_pool_ = PathologicalGames.PoolManager.Pools.Create("AbilityCharacter");
            spawn_pool_.transform.parent = this.transform;
            spawn_pool_.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);

            spawn_pool_.CreatePrefabPool(new PathologicalGames.PrefabPool(character_prefab_.transform));
        }
    }
}
