/*
 * Backs the per-card result sequence driven by a PlayMakerFSM. The private checks read the shared
 * GashaResultData and answer the FSM with "Yes", "No" or "FINISHED". Other members swap the card
 * object, show rarity effects, play voices and sounds, and half-fade the screen. direc_count_
 * indexes the card currently shown: _inc_direc_count advances it, and the checks and
 * _change_rarity read it. Awake takes the result data from the scene parameter as a
 * GashaResultData.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ellania.Gasha
{
    public class GashaDirecResult : MonoBehaviour {
        [SerializeField]
        private FadeQuad                    fade_quad_;
        [SerializeField]
        private PlayMakerFSM                fsm_;
        [SerializeField]
        private CharacterAssetBundleController		asset_bundle_controller_;
        [SerializeField]
        private AssetbundleSeObject			assetbundle_se_object_;
        [SerializeField]
        private GameObject[]                rarity_effect_; // ラレア3, 4, 5
        [SerializeField]
        private GameObject                  newcomer_prefab_;   // 新キャラクター表示物体
        [SerializeField]
        private GameObject                  skip_button_;
        
        // prefab
        private GameObject                  newcomer_object_;
        private GashaResultData             result_data_;
        private CardObject                  card_object_        = null;

        public CardObject card_object {
            get { return card_object_; }
            set { card_object_ = value; }
        }

        public GameObject skip_button {
            get { return skip_button_; }
        }

        private void _check_newcard() {
            GashaResultData data = result_data_;
            string event_name = "FINISHED";

            GachaPrize[] cards = data.gasha_exec_response_.card_list;
            // The loop body runs at most once. When direc_count_ is past the last card, the event
            // stays "FINISHED". Otherwise it reports whether that card is new, e.g. is_new 1 sends
            // "Yes" and 0 sends "No".
            while (data.direc_count_ < cards.Length) {
                Debug.Log("_check_new_card:count=" + data.direc_count_ + " is_new=" + cards[data.direc_count_].is_new);
                if (cards[data.direc_count_].is_new > 0) {
                    event_name = "Yes";
                } else {
                    event_name = "No";
                }
                break;
            }
            fsm_.SendEvent(event_name);
        }

        private void _check_drama() {
            CharacterBase characterData = result_data_.getCurrentCharacter();
            long drama_id = characterData.drama_id;
            drama_id = 0;
            fsm_.SendEvent(drama_id > 0 ? "Yes" : "No");
        }

        private void _check_result() {
            GashaResultData data = result_data_;
            // Sends "Yes" for a draw with more than one card and "No" for a single card.
            fsm_.SendEvent(data.gasha_exec_response_.card_list.Length > 1 ? "Yes" : "No");
        }

        private void _check_caltavan_story() {
            // Indexes card_list by direc_count_ with no bound check, so this may only run while a
            // card remains at that index.
            GachaPrize card = result_data_.gasha_exec_response_.card_list[result_data_.direc_count_];
            fsm_.SendEvent(card.caltavan_story != null ? "Yes" : "No");
        }

        /// <summary>
        /// The shown card's data is released only when no card follows or the next card is a
        /// different character. When the next card has the same base id, the data is kept, while
        /// the card's GameObject is still destroyed.
        /// </summary>
        private void _dispose_card() {
            GachaPrize next_card = GashaUtility.getResultNextCharacter();
            int current_id = GashaUtility.getResultCurrentCharacterId();

            if (card_object_ != null && card_object_.is_load) {
                // next_card == null の時は破棄する。
                if (next_card == null || current_id != next_card.base_id) {
                    card_object_.Release(true);
                }
                GameObject.Destroy(card_object_.gameObject);
                card_object_ = null;
            }
            
            // キャラクターアセットの削除
            List<int> sd_id_list = new List<int>();
            // Only the next character's sd_chara_id is passed to refreshAssetBundle. When no card
            // follows, an empty list is passed instead.
            if (next_card != null) {
                CharacterBase character = GameSystem.master_storage.getCharacter(next_card.base_id);
                sd_id_list.Add(character.sd_chara_id);
            }
            asset_bundle_controller_.refreshAssetBundle(sd_id_list);
        }

        /// <summary>
        /// The newcomer object is placed at this object's local origin and starts hidden.
        /// _active_newcomer shows or hides it, and _destroy_newcomer removes it.
        /// </summary>
        private void _create_newcomer() {
            newcomer_object_ = GameObject.Instantiate(newcomer_prefab_) as GameObject;
            newcomer_object_.transform.parent           = transform;
            newcomer_object_.transform.localPosition    = Vector3.zero;
            newcomer_object_.SetActive(false);
        }

        private void _destroy_newcomer() {
            GameObject.Destroy(newcomer_object_);
        }

        private void _active_newcomer(bool is_active) {
            newcomer_object_.SetActive(is_active);
        }

        private void _inc_direc_count() {
            result_data_.direc_count_ += 1;
        }

        /// <summary>
        /// Maps rarity to one of three effects. Rarity 3 activates index 0, rarity 4 index 1, and
        /// rarity 5 or above (clamped to 5) index 2. Rarity below 3, or a character missing from
        /// master data, turns all three off.
        /// </summary>
        private void _change_rarity() {
            int character_id = result_data_.gasha_exec_response_.card_list[result_data_.direc_count_].base_id;
            int rarity = 0;
            CharacterBase character = GameSystem.master_storage.getCharacter(character_id);
            if (character != null) {
                rarity = character.rarity;
                if (rarity > 5) {
                    rarity = 5;
                }
            }
            for (int i = 0; i < 3; i++) {
                rarity_effect_[i].SetActive(rarity - 3 == i);
            }
        }

        private void _play_voice(string path) {
            int character_id = GashaUtility.getResultCurrentCharacterId();
            // An id of zero or less means there is no current card, so no voice is played.
            if (character_id <= 0) {
                return;
            }
            CharacterBase character = GameSystem.master_storage.getCharacter(character_id);
            // The clip comes from the character's SD asset bundle. Nothing plays if the controller
            // has no bundle for that id or the path holds no AudioClip.
            AssetBundleInterface asset_bundle = asset_bundle_controller_.getAssetBundle(character.sd_chara_id);
            if (asset_bundle != null) {
                AudioClip clip = asset_bundle.Load(path, typeof(AudioClip)) as AudioClip;
                if (clip != null) {
                    GameSystem.instance.audio_system.PlayVoice(clip);
                }
            }
        }

        private void _stop_voice () {
            GameSystem.instance.audio_system.StopVoice ();
        }

        private void _play_se(string path) {
			assetbundle_se_object_.play(path);
        }

        /// <summary>
        /// The activeSelf checks make both half-fades one-shot. The fade to 0.5 starts only while
        /// the quad is hidden. The fade back to 0 runs only while it is shown, and the callback
        /// hides the quad when that fade completes.
        /// </summary>
        private void _start_fadeout_half() {
            if (!fade_quad_.gameObject.activeSelf) {
                fade_quad_.gameObject.SetActive(true);
                fade_quad_.FadeAlphaTo(0.5f);
            }
        }

        private void _start_fadein_half() {
            if (fade_quad_.gameObject.activeSelf) {
                fade_quad_.FadeAlphaTo(0.0f, fadeinHalfCallback);
            }
        }

        // コールバック
        private void fadeinHalfCallback() {
            fade_quad_.gameObject.SetActive(false);
        }
        private void Awake() {
            result_data_ = GameSystem.scene_manager.getParameter() as GashaResultData;

            if (skip_button_ != null) {
                // When the button field is set, the skip button is shown only for draws with more
                // than one card.
                skip_button_.SetActive(result_data_.gasha_exec_response_.card_list.Length > 1);
            }
        }

        /// <summary>
        /// Disposes a card that is still loaded at destruction. _dispose_card clears card_object_,
        /// so a card already removed there is not disposed again.
        /// </summary>
        private void OnDestroy() {
            if (card_object_ != null && card_object_.is_load) {
                card_object_.Dispose();
                card_object_ = null;
            }
        }
    }
}
