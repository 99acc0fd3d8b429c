/*
 * A per-frame state machine that loads one character. load stores the id and the new flag and
 * enables the component. Update then instantiates the card, waits for the asset bundles, and for
 * new characters only goes on to load the SD character bundle. A failure in either step aborts the
 * bundle manager and parks the state in an error value until reload repeats that step. Callers
 * poll isLoadEnd and isLoadError, then take card_object.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ellania.Gasha
{
    public class GashaResultLoadChara : MonoBehaviour {
        [SerializeField]
        private CharacterAssetBundleController    asset_bundle_controller_;

        [SerializeField]
        private GameObject          card_root_;
        [SerializeField]
        private GameObject          card_prefab_;
        [SerializeField]
        private float               card_size_  = 330f;
        
        private enum State {
            Idle,
            LoadCard,
            LoadingCard,
            LoadChara,
            LoadingChara,
            LoadCardError,
            LoadCharaError
        }

        /// <summary>
        /// Starts at Idle, the enum's first value, so isLoadEnd is true before any load.
        /// </summary>
        private State       state_;
        private int         character_id_;
        private bool        is_new_;
        private CardObject  card_object_    = null;

        public CardObject card_object {
            get { return card_object_; }
            set { card_object_ = value; }
        }

        public void load(int character_id, bool is_new) {
            character_id_   = character_id;
            is_new_         = is_new;
            state_          = State.LoadCard;
            // Re-enabling lets Update run again, since updateIdle turns the component off.
            enabled         = true;
        }

		/// <summary>
		/// Moves only the two error states back to the step that failed, which Update then repeats.
		/// Any other state just logs a warning.
		/// </summary>
		public void reload() {
			if (state_ == State.LoadCardError) {
				state_ = State.LoadCard;
			} else if (state_ == State.LoadCharaError) {
				state_ = State.LoadChara;
			} else {
				Debug.LogWarning("reload error state=" + state_);
			}
		}

        public bool isLoadEnd() {
            return state_ == State.Idle;
        }

        public bool isLoadError() {
            return state_ == State.LoadCardError || state_ == State.LoadCharaError;
        }

        /// <summary>
        /// The error states have no case. Update does nothing in them, and the component stays
        /// enabled until reload.
        /// </summary>
        private void Update() {
            switch (state_) {
            case State.Idle:
                updateIdle();
                break;
            case State.LoadCard:
                updateLoadCard();
                break;
            case State.LoadingCard:
                updateLoadingCard();
                break;
            case State.LoadChara:
                updateLoadChara();
                break;
            case State.LoadingChara:
                updateLoadingChara();
                break;
            }
        }

        private void updateIdle() {
            enabled = false;
        }

        private void updateLoadCard() {
            loadCard(character_id_);
            state_ = State.LoadingCard;
        }

        /// <summary>
        /// Once bundles finish, the texture is loaded. A character that is not new ends in Idle
        /// here; a new one goes on to load its SD bundle.
        /// </summary>
        private void updateLoadingCard() {
            if (AssetBundleManager.IsDone) {
                card_object_.loadTexture();
                if (is_new_) {
                    state_ = State.LoadChara;
                } else {
                    state_ = State.Idle;
                }
            }
        }

        private void updateLoadChara() {
            loadCharacter(character_id_);
            state_ = State.LoadingChara;
        }

        private void updateLoadingChara() {
            if (AssetBundleManager.IsDone) {
                state_ = State.Idle;
            }
        }

        private void loadCard(int character_id) {
			GameObject card_object = GameObject.Instantiate(card_prefab_) as GameObject;
            card_object.transform.parent            = card_root_.transform;
            card_object.transform.localPosition     = Vector3.zero;
            card_object.layer                       = card_root_.layer;
            
            ScriptHelper.SetLayerAllChildren(card_object.transform, card_root_.layer);
            
            card_object_                = card_object.GetComponent<CardObject>();
            card_object_.card_size      = card_size_;
            // The card stays hidden until the caller activates it.
            card_object.SetActive(false);
            
            // The card's own loadTexture is passed as the success callback and loadCardError as
            // the failure callback.
            card_object_.load(character_id, card_object_.loadTexture, loadCardError);
        }

        private void loadCardError() {
            Debug.Log("loadCardError");
            // Aborts pending bundle loads, then marks the card step as failed so reload repeats
            // loadCard.
            AssetBundleManager.Abort();
            state_ = State.LoadCardError;
        }

        private void loadCharacter(int character_id)
        {
            System.Collections.Generic.List<int> sd_id_list = new System.Collections.Generic.List<int>();
            CharacterBase character = GameSystem.master_storage.getCharacter(character_id);
            sd_id_list.Add(character.sd_chara_id);
            asset_bundle_controller_.loadAssetBundles(sd_id_list, null, loadCharaError);
        }

        private void loadCharaError() {

            Debug.Log("loadCharaError");
            AssetBundleManager.Abort();
            asset_bundle_controller_.removeAssetBundle(character_id_);
            state_ = State.LoadCharaError;
        }
    }
}
