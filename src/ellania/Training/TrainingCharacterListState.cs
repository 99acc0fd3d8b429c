/*
 * Keeps the training character list usable while the state is active. OnEnter slides the card
 * counter and the list in, hooks the Android back key, releases the guard collider and enables the
 * launcher panel; OnExit reverses each step. The back key clears the chosen materials in
 * material-select mode and sends Reset.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using ellania.CardList;

namespace ellania.Training
{
    [ActionCategory("Party")]
    public class TrainingCharacterListState : FsmStateAction
    {
        private TrainingMain training_main_ = null;
        private TrainingListHolder list_holder_ = null;
        public TrainingCharacterListState()
        {
        }

        public override void OnEnter()
        {
            training_main_ = Singleton<TrainingMain>.instance;

            training_main_.card_list_counter.setCardListCounterPosition(
                CardListCounter.CardListCounterPoint.kIn);

            training_main_.training_list_holder.move_animation.setPoint(1);
            training_main_.android_back_key.back += _androidBackButton;
            training_main_.guard_collider.SetActive(false);

            GameSystem.portal_manager._launcher_ctrl.EnablePanel(true);
        }

        public override void OnExit()
        {
            training_main_.android_back_key.back -= _androidBackButton;
            training_main_.card_list_counter.setCardListCounterPosition(
                CardListCounter.CardListCounterPoint.kOut);
            training_main_.guard_collider.SetActive(true);

            GameSystem.portal_manager._launcher_ctrl.EnablePanel(false);
        }

        private void _androidBackButton()
        {
            // list_holder_ is fetched here because OnEnter never assigns it.
            list_holder_ = training_main_.training_list_holder;
            if (list_holder_.training_type == TrainingType.MaterialSelect)
            {
                 list_holder_.resetMaterialCharacter(true);
            }

            training_main_.playSe("cancel");
            // Reset goes to main_fsm, not to this state's own Fsm.
            training_main_.main_fsm.SendEvent("Reset");
        }
    }
}
