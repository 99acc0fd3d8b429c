/*
 * Plays a jingle and turns on the electric effect, then finishes after timer_ plus 0.3 seconds,
 * which is 1.0 s with the default. The effect stays active afterwards; WhiteFadeState and
 * SkipProcessState turn it off.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Training
{
    [ActionCategory("Party")]
    public class ChargeState : FsmStateAction
    {
        float timer_counter_ = 0;
        public float timer_ = 0.7f;
        public override void OnEnter()
        {
            Singleton<TrainingProductionMain>.instance.playSe("jingle_arousal"); 
            Singleton<TrainingProductionMain>.instance.effect_electric.SetActive(true);
        }

        public override void OnUpdate()
        {
            timer_counter_ += Time.deltaTime;
            if (timer_counter_ >= (timer_ + 0.3f))
            {
                timer_counter_ = 0;
                Finish();
            }
        }

    }
}
