/*
 * Runs a white flash in two timed phases. First it calls Fadeout on the white overlay. After
 * timer_ plus 0.3 s it hides the electric effect, clears the black overlay and calls Fadein on the
 * white overlay. After a second timer_ plus 0.3 s it sends Great when the result is 1, otherwise
 * Normal.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Training
{
    [ActionCategory("Party")]
    public class WhiteFadeState : FsmStateAction
    {
        enum fadetype
        {
            None,
            Fadeout,
            Fadein
        }
        float timer_counter_ = 0;
        public float timer_ = 0.7f;
        private fadetype fade_type_ = fadetype.Fadeout;
        public override void OnEnter()
        {
            // Reset on every entry so the phases start over if the state is entered again.
            fade_type_ = fadetype.Fadeout;
            Singleton<TrainingProductionMain>.instance.white_fade.Fadeout(timer_);
        }

        public override void OnUpdate()
        {
            timer_counter_ += Time.deltaTime;
            if (timer_counter_ >= (timer_ + 0.3f))
            {
                if (fade_type_ == fadetype.Fadeout)
                {
                    timer_counter_ = 0;
                    Singleton<TrainingProductionMain>.instance.effect_electric.SetActive(false);
                    Singleton<TrainingProductionMain>.instance.black_fade.Fadein(0.01f);
                    Singleton<TrainingProductionMain>.instance.white_fade.Fadein(timer_);
                    fade_type_ = fadetype.Fadein;
                }
                else
                {
                    // With timer_ at 0.7, Great or Normal is sent about 2.0 s after entry.
                    fade_type_ = fadetype.None;
                    timer_counter_ = 0;
                    if (Singleton<TrainingProductionMain>.instance.training_data.result == 1)
                    {
                        Fsm.Event("Great");
                    }
                    else
                    {
                        Fsm.Event("Normal");
                    }
                }
            }
        }
    }
}
