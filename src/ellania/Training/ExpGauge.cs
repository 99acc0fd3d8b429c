/*
 * Animates an experience bar from a before snapshot to an after snapshot, passing through any
 * level-ups, and shows the gain as a percentage. The work runs as a chain of handlers on
 * updateAction_, which Update calls about every 0.02 s. barMoveingAction fills the bar;
 * levelUpStartAction and levelUpLoopAction play the level-up effect and reset the bar;
 * endStartAction and endLoopAction wait out a pause before is_finished_ turns true. Each handler
 * removes itself and adds the next, so the chain advances one step at a time. setAfterData skips
 * the animation and shows the final state directly.
 */
using UnityEngine;
using System;
using System.Collections;

namespace ellania.Training
{
    public class ExpGauge : MonoBehaviour
    {
        [SerializeField]
        private tk2dUIProgressBar progress_bar_;

        [SerializeField]
        private GameObject effect_level_up_;

        [SerializeField]
        private TextMesh percentage_;

        [SerializeField]
        private float bar_move_speed_ = 0.02f;

        [SerializeField]
        private float effect_move_speed_ = 0.7f;

        [SerializeField]
        private GameObject friend_lv_open_;

        private float levelup_wait_time_ = 0.8f;
        /// <summary>
        /// Minimum interval in seconds between handler calls. bar_move_speed_ is added on each
        /// call, so with the defaults a full bar takes 50 calls, at least 1 s.
        /// </summary>
        private float one_action_time_ = 0.02f;
        private float end_time_ = 0.5f;

        private bool is_finished_ = false;

        private float all_timer_ = 0;
        private float sub_timer_ = 0;

        private ExpGaugeData before_data_;
        private ExpGaugeData after_data_;

        /// <summary>
        /// Levels gained so far in the animation; the bar currently shows level before_data_.level
        /// + level_count_.
        /// </summary>
        private int level_count_ = 0;

        /// <summary>
        /// Fill the bar moves toward in the current level: 1.0 while more levels remain, otherwise
        /// the after exp divided by the after next_exp.
        /// </summary>
        private float target_value_;

        private float now_value_ = 0;
        /// <summary>
        /// Fill at the very start of the animation, subtracted when the gain percentage is
        /// computed.
        /// </summary>
        private float initial_value_;

        private event Action updateAction_;

        public bool is_finished
        {
            get
            {
                return is_finished_;
            }
        }

        public void setExperience(ExpGaugeData in_before, ExpGaugeData in_after)
        {
            before_data_ = in_before;
            after_data_ = in_after;
        }

        /// <summary>
        /// Order matters: initial_value_ and the bar's starting fill must be set before
        /// barMoveingAction is attached.
        /// </summary>
        public void startExperience(ExpGaugeData in_before, ExpGaugeData in_after)
        {
            before_data_ = in_before;
            after_data_ = in_after;
            is_finished_ = false;
            level_count_ = 0;

            setInitialExpPercent();
            setCalculateExp();

            updateAction_ += barMoveingAction;
        }

        /// <summary>
        /// Detaches every handler first so a running animation cannot overwrite the final values
        /// set here.
        /// </summary>
        public void setAfterData(ExpGaugeData in_before, ExpGaugeData in_after)
        {
            stopAction();

            before_data_ = in_before;
            after_data_ = in_after;
            // Becomes the full level gain, for example 2 when going from level 3 to level 5.
            level_count_ = (after_data_.level - before_data_.level);
            now_value_ = ((float)after_data_.exp / (float)after_data_.next_exp);

            setInitialExpPercent();

            effect_level_up_.SetActive(false);
            progress_bar_.Value = now_value_;

            if (friend_lv_open_ != null)
            {
                friend_lv_open_.SetActive(isFriendLvLimit());
            }

            // Gain = final fill percent + 100 per level gained - starting fill percent. Example:
            // starting at 40%, gaining two levels and ending at 25% gives 25 + 200 - 40 = +185%.
            float percentage =
				Mathf.Floor( progress_bar_.Value * 100 ) +
				( level_count_ * 100 ) -
				Mathf.Floor( initial_value_ * 100 );
            
			// A next_exp of zero makes a fill ratio NaN or infinite, so both of those cases show
			// +0% instead.
			if( float.IsNaN( percentage ) ) {
				percentage_.text = "+0％";
            } else if( float.IsInfinity( percentage ) ) {
				percentage_.text = "+0％";
            } else {
				percentage_.text = "+" + percentage.ToString() + "％";
            }
            is_finished_ = true;
        }

        public bool isFriendLvLimit()
        {
            return after_data_.friend_lv_limit;
        }

        private void stopAction()
        {
            updateAction_ -= barMoveingAction;
            updateAction_ -= levelUpStartAction;
            updateAction_ -= levelUpLoopAction;
            updateAction_ -= endStartAction;
            updateAction_ -= endLoopAction;
        }

        /// <summary>
        /// Throttles the chain: handlers run only after one_action_time_ has built up, and then at
        /// most once per frame.
        /// </summary>
        private void Update()
        {
            all_timer_ += Time.deltaTime;
            if (one_action_time_ <= all_timer_)
            {
                all_timer_ = 0;
                if ((updateAction_ != null))
                {
                    updateAction_();
                }
            }
        }

        private void barMoveingAction()
        {
            // The bar stops only when it has reached the target and no levels remain. An infinite
            // or NaN target, from a next_exp of zero at the last level, ends it straight away.
            if ((now_value_ >= target_value_ || float.IsInfinity(target_value_) == true || float.IsNaN(target_value_) == true) &&
                before_data_.level + level_count_ >= after_data_.level)
            {
                updateAction_ -= barMoveingAction;
                updateAction_ += endStartAction;
            }
            else
            {
                // A full bar with levels still to gain hands over to the level-up effect instead
                // of growing past 1.
                if (now_value_ >= 1)
                {
                    updateAction_ -= barMoveingAction;
                    updateAction_ += levelUpStartAction;
                }
                else
                {
                    now_value_ += bar_move_speed_;
                }
            }

            // Reads the bar's value from the previous call, because progress_bar_ is only updated
            // on the next line, so the text trails the bar by one call.
            float percentage =
				Mathf.Floor( progress_bar_.Value * 100 ) +
				( level_count_ * 100 ) -
				Mathf.Floor( initial_value_ * 100 );
			progress_bar_.Value = ( now_value_ / 1.0f );
            
			if( float.IsNaN( percentage ) ) {
				percentage_.text = "+0％";
            } else if( float.IsInfinity( percentage ) ) {
				percentage_.text = "+0％";
            } else {
				percentage_.text = "+" + percentage.ToString() + "％";
            }
        }

        /// <summary>
        /// Places the effect at y 15 and squashes it, then scales it to full height while springing
        /// it to y 30. OnCompleteHandler later puts it back and hides it.
        /// </summary>
        private void levelUpStartAction()
        {
            Singleton<TrainingProductionMain>.instance.playSe("common_charalevelup_2");
            effect_level_up_.SetActive(true);
            Vector3 vec = effect_level_up_.transform.localPosition;
            effect_level_up_.transform.localPosition = new Vector3(vec.x, 15, vec.z);
            effect_level_up_.transform.localScale = new Vector3(1.0f, 0.2f, 1.0f);

            Hashtable scale_hash = new Hashtable();
            scale_hash.Add("y", 1);
            scale_hash.Add("time", 0.05f);
            scale_hash.Add("easetype", iTween.EaseType.linear);
            iTween.ScaleTo(effect_level_up_, scale_hash);

            Hashtable move_hash = new Hashtable();
            move_hash.Add("y", 30);
            move_hash.Add("islocal", true);
            move_hash.Add("time", effect_move_speed_);
            move_hash.Add("easetype", iTween.EaseType.spring);
            move_hash.Add("oncomplete", "OnCompleteHandler");
            move_hash.Add("oncompletetarget", gameObject);
            iTween.MoveTo(effect_level_up_, move_hash);

            sub_timer_ = 0;

            updateAction_ -= levelUpStartAction;
            updateAction_ += levelUpLoopAction;
        }

        /// <summary>
        /// Holds the bar full for levelup_wait_time_, counting only the frame deltas of the calls
        /// on which it runs. After that it counts the level and recomputes the target and starting
        /// fill.
        /// </summary>
        private void levelUpLoopAction()
        {
            sub_timer_ += Time.deltaTime;
            if (levelup_wait_time_ <= sub_timer_)
            {
                sub_timer_ = 0;
                level_count_ += 1;
                setCalculateExp();

                updateAction_ -= levelUpLoopAction;

                // An infinite target means next_exp is zero at the reached level, so the bar is
                // shown full and goes straight to the end pause.
                if(float.IsInfinity(target_value_) == true)
                {
                    updateAction_ += endStartAction;
                    progress_bar_.Value = 1.0f;
                }
                else
                {
                    updateAction_ += barMoveingAction;
                }
            }
        }

        private void endStartAction()
        {
            if (friend_lv_open_ != null)
            {
                friend_lv_open_.SetActive(isFriendLvLimit());
            }
            sub_timer_ = 0;
            if (after_data_.next_exp == 0)
            {
                //今後レベルアップすることはない
                progress_bar_.Value = 1.0f;
            }
            updateAction_ -= endStartAction;
            updateAction_ += endLoopAction;
        }

        private void endLoopAction()
        {
            sub_timer_ += Time.deltaTime;
            // When the pause is over, the chain is empty and is_finished_ lets ExperienceBarState
            // finish.
            if (end_time_ <= sub_timer_)
            {
                sub_timer_ = 0;
                updateAction_ -= endLoopAction;
                is_finished_ = true;
            }
        }

        /// <summary>
        /// Target first: setCalculateNowExp reads target_value_ to decide whether a new level
        /// starts empty or full.
        /// </summary>
        public void setCalculateExp()
        {
            setCalculateTargetExp();
            setCalculateNowExp();
        }

        private void setInitialExpPercent()
        {
            initial_value_ = ((float)before_data_.exp / (float)before_data_.next_exp);
        }

        private void setCalculateNowExp()
        {
            // Only the first level starts from the before exp; each later level starts at 0, or at
            // 1 when its target is infinite.
            if (level_count_ == 0)
            {
                now_value_ = ((float)before_data_.exp / (float)before_data_.next_exp);
            }
            else
            {
                if(float.IsInfinity(target_value_) == true)
                    now_value_ = 1.0f;
                else
                    now_value_ = 0.0f;
            }

            progress_bar_.Value = now_value_;
        }
        private void setCalculateTargetExp()
        {
            // Example: before level 3, after level 5. At level_count_ 0 or 1 the target is 1.0; at
            // 2 it is the after exp ratio.
            if (before_data_.level + level_count_ < after_data_.level)
            {
                target_value_ = 1.0f;
            }
            else
            {
                target_value_ = ((float)after_data_.exp / (float)after_data_.next_exp);
            }
        }

        /// <summary>
        /// Called by iTween when the move finishes; restoring y 15 readies the effect for the next
        /// level-up.
        /// </summary>
        void OnCompleteHandler()
        {
            Vector3 vec = effect_level_up_.transform.localPosition;
            effect_level_up_.transform.localPosition = new Vector3(vec.x, 15, vec.z);
            effect_level_up_.SetActive(false);
        }
    }
}
