/*
 * Plays a jingle and shows the normal-success display, then finishes 2.0 s later (timer_ of 1.7
 * plus 0.3). Unlike GreatSuccessState, it shows no star effect, and the display stays active after
 * the state ends.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Training
{
    [ActionCategory("Party")]
    public class NormalSuccessState : FsmStateAction
    {
        float timer_counter_ = 0;
        float timer_ = 1.7f;
        public override void OnEnter()
        {
			Singleton<TrainingProductionMain>.instance.playSe("jingle_nurture_s");
            Singleton<TrainingProductionMain>.instance.normal_success.SetActive(true);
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
