/*
 * PlayMaker action that loads the first drawn character's card into card_object_ on entry. It
 * finishes once the asset bundle manager is idle, loading the card texture at that point.
 */
using UnityEngine;

namespace ellania.Gasha
{
    [HutongGames.PlayMaker.ActionCategory ("Gasha")]
    public class AnimGashaDirectLoadCardState : HutongGames.PlayMaker.FsmStateAction {
        public CardObject		card_object_	= null;

        public AnimGashaDirectLoadCardState() {
        }

        public override void OnEnter() {
            CardData card_data = new CardData();
            GashaResultData result_data = Singleton<AnimGashaDirection>.instance.result_data;
            if (result_data != null) {
                // Only the first prize of the exec response is used. Without result data,
                // card_data stays a fresh CardData.
                GashaUtility.convertUserCharacterDataToCardData(card_data, result_data.gasha_exec_response_.card_list[0]);
            }
            int character_id = 3000100;
            if (card_data != null) {
                character_id = card_data.base_id;
                UnityEngine.Debug.Log("character_id=" + character_id);
            }
            card_object_.load(character_id, null, null);
        }

        public override void OnUpdate() {
            // Checked every frame. Finish only follows loadTexture, so the state never ends while
            // bundles are still loading.
            if (AssetBundleManager.IsDone) {
                card_object_.loadTexture();

                Finish();
            }
        }
    }
}
