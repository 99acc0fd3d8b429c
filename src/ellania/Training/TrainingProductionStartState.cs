/*
 * Copies the TrainingResultData scene parameter into the production main and sets up the character
 * from the after data's base_id. It finishes whether or not the parameter was found; without it,
 * only an error is logged and training_data is left as it was.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Training
{
    [ActionCategory("Party")]
    public class TrainingProductionStartState : FsmStateAction
    {
        public override void OnEnter()
        {
            TrainingResultData result_data = GameSystem.scene_manager.getParameter() as TrainingResultData;
            if (result_data != null)
            {
                TrainingProductionMain main = Singleton<TrainingProductionMain>.instance;
                main.training_data = result_data;
                main.setCharacter(result_data.after_data.base_id);
            }
            else
            {
                Debug.LogError("None TrainingResultData");
            }
            Finish();
        }
    }
}
