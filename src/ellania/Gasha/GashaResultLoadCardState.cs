/*
 * PlayMaker action that loads the card for the result's current character. On entry it requests
 * that character's SD asset bundle if a controller is set, instantiates the card prefab under
 * card_root_, hands the CardObject to direc_result_, and starts its load. OnUpdate waits until
 * AssetBundleManager is idle, then loads the card texture and finishes.
 */
using UnityEngine;
namespace ellania.Gasha
{
    [HutongGames.PlayMaker.ActionCategory ("Gasha")]
    public class GashaResultLoadCardState : HutongGames.PlayMaker.FsmStateAction {
        public  GameObject                  card_root_  = null;
        public  GameObject                  card_prefab_    = null;
        public  GashaDirecResult            direc_result_   = null;
        public	CharacterAssetBundleController	asset_bundle_controller_	= null;

        private CardObject  card_object_    = null;

        public float                        card_size_  = 330f;

        public GashaResultLoadCardState() {
        }

        public override void OnEnter() {
            int character_id = GashaUtility.getResultCurrentCharacterId();
            // Falls back to the fixed id 3000100 when there is no current character, that is, when
            // the id is zero or less.
            if (character_id <= 0) {
                character_id = 3000100;
            }

            if (asset_bundle_controller_ != null) {
                System.Collections.Generic.List<int> sd_id_list = new System.Collections.Generic.List<int>();
                CharacterBase character = GameSystem.master_storage.getCharacter(character_id);
                sd_id_list.Add(character.sd_chara_id);
                asset_bundle_controller_.loadAssetBundles(sd_id_list);
            }

            GameObject card_object = GameObject.Instantiate(card_prefab_) as GameObject;
            card_object.transform.parent            = card_root_.transform;
            card_object.transform.localPosition     = Vector3.zero;
            // The card and all its children take card_root_'s layer, so the whole card renders on
            // the same layer as its root.
            card_object.layer                       = card_root_.layer;

            ScriptHelper.SetLayerAllChildren(card_object.transform, card_root_.layer);

            card_object_                = card_object.GetComponent<CardObject>();
            card_object_.card_size      = card_size_;
            // Handing the card to direc_result_ lets _dispose_card and OnDestroy there release it
            // later.
            direc_result_.card_object   = card_object_;
            card_object_.load(character_id, null, null);
        }

        public override void OnUpdate() {
            if (AssetBundleManager.IsDone) {
                card_object_.loadTexture();
                Finish();
            }
        }
    }
}
