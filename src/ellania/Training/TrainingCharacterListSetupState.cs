/*
 * Prepares the training list from the stored training data before it is shown. It marks the base
 * character when one is set, and marks each saved material in material-select mode. It shows the
 * counter object for every training type except None, applies locks, and finishes at once.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Training
{
    [ActionCategory("Party")]
    public class TrainingCharacterListSetupState : FsmStateAction
    {
        private TrainingMain training_main_ = null;
        private TrainingListHolder list_holder_ = null;

        public TrainingCharacterListSetupState()
        {
        }

        public override void OnEnter()
        {
            training_main_ = Singleton<TrainingMain>.instance;
            list_holder_ = training_main_.training_list_holder;

            TrainingData training_data = Singleton<TrainingMain>.instance.training_top.training_data;
            long base_instance_id = training_data.base_instance_id;
            // An id of zero or less means no base character is chosen, so nothing is marked.
            if (0 < base_instance_id)
            {
                list_holder_.setBaseCharacter(training_data.base_instance_id);
            }

            if (list_holder_.training_type == TrainingType.MaterialSelect)
            {
                foreach (long instance_id in training_data.material_instance_id_list)
                {
                    list_holder_.setMaterialSelectIcon(instance_id);
                }
            }

            switch (list_holder_.training_type)
            {
                case TrainingType.None:
                    list_holder_.count_directory.SetActive(false);
                    break;

                default:
                    list_holder_.count_directory.SetActive(true);
                    break;
            }

            // setLock runs after the base and the materials are marked.
            list_holder_.setLock();

            Finish();
        }
    }
}
