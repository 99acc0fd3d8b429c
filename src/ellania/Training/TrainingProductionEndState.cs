/*
 * Changes to the Training scene, passing the production's training data along as the scene
 * parameter.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Training
{
    [ActionCategory("Party")]
    public class TrainingProductionEndState : FsmStateAction
    {
        public override void OnEnter()
        {
            GameSystem.scene_manager.setScene("Training", Singleton<TrainingProductionMain>.instance.training_data);
        }
    }
}
