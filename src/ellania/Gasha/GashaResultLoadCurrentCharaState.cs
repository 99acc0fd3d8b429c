/*
 * PlayMaker action that waits for GashaResultLoadChara to deliver the current character. On entry
 * it disables the skip button's collider and either retries a failed load or, when direc_count is
 * 0, starts loading the first card. Each update hands a finished card to direc_result_ and
 * finishes, raises "Error", or starts the short loading indicator. OnExit ends the indicator and
 * re-enables the collider.
 */
namespace ellania.Gasha
{
    [HutongGames.PlayMaker.ActionCategory ("Gasha")]
    public class GashaResultLoadCurrentCharaState : HutongGames.PlayMaker.FsmStateAction {
        public  GashaResultLoadChara        result_load_chara_;
        public GashaDirecResult direc_result_;

        private CardObject  card_object_    = null;
        
        public GashaResultLoadCurrentCharaState() {
        }
        
        public override void OnEnter() {
            int count = GashaUtility.getDirecCount();

            UnityEngine.GameObject skip_button = direc_result_.skip_button;
            if (skip_button != null && skip_button.activeSelf) {
                skip_button.GetComponent<UnityEngine.BoxCollider2D>().enabled = false;
            }

            if (result_load_chara_.isLoadError()) {
                result_load_chara_.reload();
            } else if (count == 0) {
                GachaPrize prize = GashaUtility.getResultCurrentCharacter();
                result_load_chara_.load(prize.base_id, prize.is_new == 1);
            }
        }
        
        public override void OnExit() {
            GameSystem.instance.loading.EndLoading ();
            
            UnityEngine.GameObject skip_button = direc_result_.skip_button;
            if (skip_button != null && skip_button.activeSelf) {
                skip_button.GetComponent<UnityEngine.BoxCollider2D>().enabled = true;
            }
        }
        
        public override void OnUpdate() {
            if (result_load_chara_.isLoadEnd()) {
                direc_result_.card_object               = result_load_chara_.card_object;
                // Clearing the loader's reference passes ownership of the card to direc_result_.
                result_load_chara_.card_object          = null;
                direc_result_.card_object.gameObject.SetActive(true);
                Finish();
            } else if (result_load_chara_.isLoadError()) {
                Fsm.Event("Error");
            } else if (!GameSystem.instance.loading.enabled) {
                // Starts the loading indicator only while its enabled flag is false, so it is not
                // restarted each frame.
                GameSystem.instance.loading.StartShortLoading ();
            }
        }
    }
}
