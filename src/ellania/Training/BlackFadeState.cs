/*
 * Fades the black overlay to a set alpha and gives both experience gauges the training's before
 * and after values, then finishes after a fixed wait. The gauges only receive data here and
 * compute their starting and target fill; their animation is started through
 * ExpGauge.startExperience.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Training
{
    [ActionCategory("Party")]
    public class BlackFadeState : FsmStateAction
    {
        /// <summary>
        /// Reset to zero on finish so the count starts over if the state is entered again.
        /// </summary>
        float timer_counter_ = 0;
        public float timer_ = 0.5f;
        public float alpha_ = 0.5f;

        public override void OnEnter()
        {

            Singleton<TrainingProductionMain>.instance.black_fade.FadeAlphaTo(alpha_, timer_);

            TrainingProductionMain main = null;
            ExpGauge normal_exp = null;
            ExpGauge friend_exp = null;

            main = Singleton<TrainingProductionMain>.instance;
            TrainingResultData data = main.training_data;
            normal_exp = main.exp_bar;
            friend_exp = main.friend_exp_bar;

            // Normal reads the card's level and exp fields, and Friendship reads its friendship
            // fields, so one result yields four snapshots, a before and an after for each gauge.
            ExpGaugeData normal_before = new ExpGaugeData(data.before_data, ExpGaugeData.compare_type.Normal);
            ExpGaugeData normal_after = new ExpGaugeData(data.after_data, ExpGaugeData.compare_type.Normal);
            ExpGaugeData friend_before = new ExpGaugeData(data.before_data, ExpGaugeData.compare_type.Friendship);
            ExpGaugeData friend_after = new ExpGaugeData(data.after_data, ExpGaugeData.compare_type.Friendship);
            normal_exp = main.exp_bar;
            friend_exp = main.friend_exp_bar;
            normal_exp.setExperience(normal_before, normal_after);
            friend_exp.setExperience(friend_before, friend_after);
            // With level_count_ still at zero, this sets each bar's shown fill to before exp
            // divided by before next_exp, so the bars show their starting fill.
            normal_exp.setCalculateExp();
            friend_exp.setCalculateExp();
        }

        public override void OnUpdate()
        {
            timer_counter_ += Time.deltaTime;
            // Waits 0.3 s longer than the fade; with the default timer_ of 0.5 the state ends
            // after 0.8 s.
            if (timer_counter_ >= (timer_ + 0.3f))
            {
                timer_counter_ = 0;
                Finish();
            }
        }
    }
}
