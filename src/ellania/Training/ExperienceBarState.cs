/*
 * Starts both experience gauges, normal and friendship, from the training result's before and
 * after card data, and finishes once both report done. The exp_object container is shown before
 * the gauges start. Each gauge receives new snapshots here, replacing any given to it earlier.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Training
{
    [ActionCategory("Party")]
    public class ExperienceBarState : FsmStateAction
    {
        TrainingProductionMain main_;
        ExpGauge normal_exp_;
        ExpGauge friend_exp_;
        public override void OnEnter()
        {
            main_ = Singleton<TrainingProductionMain>.instance;
            TrainingResultData data = Singleton<TrainingProductionMain>.instance.training_data;
            normal_exp_ = main_.exp_bar;
            friend_exp_ = main_.friend_exp_bar;

            ExpGaugeData normal_before = new ExpGaugeData(data.before_data, ExpGaugeData.compare_type.Normal);
            ExpGaugeData normal_after = new ExpGaugeData(data.after_data, ExpGaugeData.compare_type.Normal);
            ExpGaugeData friend_before = new ExpGaugeData(data.before_data, ExpGaugeData.compare_type.Friendship);
            ExpGaugeData friend_after = new ExpGaugeData(data.after_data, ExpGaugeData.compare_type.Friendship);

            main_.exp_object.SetActive(true);
            normal_exp_.startExperience(normal_before, normal_after);
            friend_exp_.startExperience(friend_before, friend_after);
        }

        public override void OnUpdate()
        {
            // Both gauges must be done, so the state lasts as long as the gauge with more levels
            // or fill to cover.
            if (normal_exp_.is_finished && friend_exp_.is_finished)
            {
                Finish();
            }
        }
    }
}
