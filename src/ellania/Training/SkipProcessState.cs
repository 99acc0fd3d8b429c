/*
 * Jumps the production straight to its end state. It fades in the black and white overlays almost
 * at once, hides the electric and ball effects, and shows the success display that matches the
 * result. Both gauges are set to their final values without animation, and the state finishes
 * inside OnEnter.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Training
{
    [ActionCategory("Party")]
    public class SkipProcessState : FsmStateAction
    {
        public override void OnEnter()
        {
            TrainingProductionMain main = Singleton<TrainingProductionMain>.instance;
            main.black_fade.Fadein(0.01f);
            main.effect_electric.SetActive(false);
            main.effect_ball.SetActive(false);
            main.white_fade.Fadein(0.01f);
            
            // A result of 1 is the great-success case, as in WhiteFadeState; any other value shows
            // the normal display.
            if (Singleton<TrainingProductionMain>.instance.training_data.result == 1)
            {
                main.effect_star.SetActive(true);
                main.great_success.SetActive(true);
            }
            else
            {
                main.normal_success.SetActive(true);
            }

            main.exp_object.SetActive(true);
            TrainingResultData data = Singleton<TrainingProductionMain>.instance.training_data;
            ExpGaugeData normal_before = new ExpGaugeData(data.before_data, ExpGaugeData.compare_type.Normal);
            ExpGaugeData normal_after = new ExpGaugeData(data.after_data, ExpGaugeData.compare_type.Normal);
            ExpGaugeData friend_before = new ExpGaugeData(data.before_data, ExpGaugeData.compare_type.Friendship);
            ExpGaugeData friend_after = new ExpGaugeData(data.after_data, ExpGaugeData.compare_type.Friendship);
            
            main.exp_bar.setAfterData(normal_before, normal_after);
            main.friend_exp_bar.setAfterData(friend_before, friend_after);
            Finish();
        }
    }
}
