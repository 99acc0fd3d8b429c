/*
 * Launches effect balls one at a time toward the local origin, shrinking each as it moves, and
 * tells the production state machine when all have been launched. Update releases a ball every
 * visible_delay_ seconds. Each finished move calls OnComplete, which plays a sound and hides balls
 * in launch order. The number of balls comes from the training's material count, or 10 when there
 * is no training data.
 */
using UnityEngine;

namespace ellania.Training
{
    public class EffectBall : MonoBehaviour
    {
        [SerializeField]
        private GameObject[] effect_ball_list_;

        [SerializeField]
        private float visible_delay_ = 0.2f;

        [SerializeField]
        private float move_speed_ = 0.7f;

        private float timer_;
        private int ball_counter_;
        private int destroy_counter_;
        /// <summary>
        /// Must not exceed the length of effect_ball_list_, because Update indexes the array up to
        /// max_move_ball_ - 1.
        /// </summary>
        private int max_move_ball_;

        void Awake()
        {
            timer_ = 0;
            ball_counter_ = 0;
            destroy_counter_ = 0;
            if (Singleton<TrainingProductionMain>.instance.training_data != null)
            {
                max_move_ball_ = Singleton<TrainingProductionMain>.instance.training_data.material_count;
            }
            else
            {
                max_move_ball_ = 10;
            }
        }

        void Update()
        {
            timer_ += Time.deltaTime;
            if (timer_ >= visible_delay_)
            {
                // True while fewer than max_move_ball_ balls have been launched. With 3 materials,
                // indices 0, 1 and 2 launch 0.2 s apart.
                if(ball_counter_ <= max_move_ball_ - 1)
                {
                    timer_ = 0;
                    effect_ball_list_[ball_counter_].SetActive(true);
                    iTween.MoveTo(effect_ball_list_[ball_counter_],
                    iTween.Hash("x", 0,
                    "y", 0,
                    "islocal", true,
                    "time", move_speed_,
                    "easetype", iTween.EaseType.easeOutCubic,
					"oncomplete", "OnComplete",
					"oncompletetarget", gameObject));

                    iTween.ScaleTo(effect_ball_list_[ball_counter_], iTween.Hash("x", 0.01f, "y", 0.01f, "easetype", iTween.EaseType.easeInQuad, "time", move_speed_));
                    ball_counter_ += 1;
                }
                else
                {
                    // Once every ball is launched, timer_ is no longer reset, so this event is
                    // sent on every frame from then on.
                    Singleton<TrainingProductionMain>.instance.production_fsm.SendEvent("EffectEnd");
                }
            }
        }

        void OnComplete()
        {
            // Hides balls by a separate counter, matching launch order because every move has the
            // same duration and the moves start one after another.
            Singleton<TrainingProductionMain>.instance.playSe("battle_cooperation"); 
            effect_ball_list_[destroy_counter_].SetActive(false);
            destroy_counter_ += 1;
        }
    }
}
