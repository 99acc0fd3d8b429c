/*
 * Animates a friend's level gauge and texts from the before values to the after values, the way
 * BattleResultCharacterLevel does. Here level 5 is the fixed cap, no voice plays, and an open_
 * marker follows before_open and then after_open. Callers set the write-only before_ and after_
 * fields, call Init, then call PlayCountUp with the result base whose is_touch skips ahead.
 * countUp fills the gauge one segment at a time and plays the level-up move, fade and sound at
 * each maximum. It repeats until the level equals after_level, then calls the optional callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ellania.Battle
{
    public class BattleResultFriendLevel : MonoBehaviour
    {
        public delegate void Callback();

        /// <summary>
        /// Seconds per gauge segment, converted into a per-frame step using the frame time when the
        /// segment starts.
        /// </summary>
        private float time_ = 1.0f;

        private BattleResultBase result_base_;

        private PointMoveAnimation level_up_point_move_;
        private tk2dSpriteAlphaAnimation level_up_alpha_anim_;

        private float gauge_;
        private float gauge_end_;
        private float speed_;

        private int after_exp_;
        private int after_next_;
        private int after_level_;
        private bool after_open_;
        private int before_exp_;
        private int before_next_;
        private int before_level_;
        private bool before_open_;

        private int now_exp_;
        private int now_next_;
        private int now_level_;

        [SerializeField]
        private ClippedSpriteBarGauge exp_gauge_;

        [SerializeField]
        private TextMesh text_level_;

        [SerializeField]
        private TextMesh text_next_;

        [SerializeField]
        private GameObject level_up_;

        [SerializeField]
        private GameObject open_;

        public int after_exp
        {
            set
            {
                after_exp_ = value;
            }
        }

        public int after_next
        {
            set
            {
                after_next_ = value;
            }
        }

        public int after_level
        {
            set
            {
                after_level_ = value;
            }
        }

        public bool after_open
        {
            set
            {
                after_open_ = value;
            }
        }

        public int before_exp
        {
            set
            {
                before_exp_ = value;
            }
        }

        public int before_next
        {
            set
            {
                before_next_ = value;
            }
        }

        public int before_level
        {
            set
            {
                before_level_ = value;
            }
        }

        public bool before_open
        {
            set
            {
                before_open_ = value;
            }
        }

        public void Init()
        {
            setLevelText(before_level_.ToString());
            setNextText((before_next_ == 0 ? 0 : before_next_ - before_exp_).ToString());

            // Level 5 shows an empty gauge; other levels show exp/next, for example 40 of 200
            // gives 0.2.
            if (before_level_ == 5)
            {
                gauge_ = 0.0f;
            }
            else
            {
                gauge_ = (float)before_exp_ / (float)before_next_;
            }

            exp_gauge_.now = gauge_;

            level_up_point_move_ = level_up_.GetComponent<PointMoveAnimation>();
            level_up_alpha_anim_ = level_up_.GetComponent<tk2dSpriteAlphaAnimation>();

            // open_ shows the before state until the count-up finishes.
            open_.SetActive(before_open_);
        }
        public void PlayCountUp(Callback callback = null, BattleResultBase in_base = null)
        {
            result_base_ = in_base;

            this.StartCoroutine(countUp(callback));
        }

        private IEnumerator countUp(Callback callback = null)
        {
            // now_level_ is reset on every run, so a count-up starts from before_level_.
            now_level_ = before_level_;
            setLevelText(before_level_.ToString());
            setNextText((before_next_ == 0 ? 0 : before_next_ - before_exp_).ToString());

            // At level 5 the loop is skipped, leaving the before texts and open_ state; the
            // callback still runs.
            if (before_level_ != 5)
            {
                gauge_ = (float)before_exp_ / (float)before_next_;
                gauge_end_ = (float)after_exp_ / (float)after_next_;

                // A level change makes the first segment fill to the maximum, so the level-up
                // branch fires.
                if (before_level_ != after_level_)
                {
                    gauge_end_ = exp_gauge_.max;
                }

                float get_exp = gauge_end_ - gauge_;

                // The per-frame step comes from the current frame time. For example, going from
                // 0.2 to 0.8 at 1/30 s gives 0.6/1 × 1/30 = 0.02 per frame, or 30 frames.
                speed_ = (get_exp / time_) * Time.deltaTime;

                yield return null;

                while (true)
                {
                    bool is_end = false;

                    gauge_ += speed_;

                    // A touch jumps to this segment's target, capped at the max, and marks the
                    // loop to end after any level-up below.
                    if (result_base_.is_touch)
                    {
                        gauge_ = gauge_end_;

                        if (gauge_ >= exp_gauge_.max) gauge_ = exp_gauge_.max;

                        exp_gauge_.now = gauge_;

                        is_end = true;
                    }

                    // Uses the gauge value set on the previous pass. The level-up therefore starts
                    // one frame after gauge_ reaches the max, unless a touch set the value just
                    // above.
                    if (exp_gauge_.now >= exp_gauge_.max)
                    {
                        level_up_point_move_.setPoint(0);

                        while (true)
                        {
                            if (level_up_point_move_.isEnd())
                            {
                                break;
                            }

                            yield return null;
                        }

                        BattleScene.instance.PlaySe("common_charalevelup_2");

                        level_up_point_move_.setPoint(1);

                        level_up_alpha_anim_.play();

                        while (true)
                        {
                            if (level_up_alpha_anim_.isEnd() && level_up_point_move_.isEnd())
                            {
                                level_up_alpha_anim_.reverse();
                                break;
                            }

                            yield return null;
                        }

                        // Only an untouched run restarts empty for the next level. After a touch,
                        // the end check below sets gauge_ to the final target.
                        if (!is_end)
                        {
                            gauge_ = 0.0f;
                        }

                        int l_now_level = ++now_level_;
                        // A touch jumps straight to after_level_ instead of stepping one level.
                        if (is_end)
                        {
                            l_now_level = this.after_level_;
                            now_level_ = this.after_level_;
                        }

                        setLevelText(l_now_level.ToString());

                        if (l_now_level == after_level_)
                        {
                            now_next_ = after_next_;
                            now_exp_ = after_exp_;
                        }
                        else
                        {
                            // Levels passed on the way use 100/100, a target ratio of 1.0. Going
                            // from level 2 to 4, level 3 fills completely before level 4 fills to
                            // after_exp/after_next.
                            now_exp_ = 100;
                            now_next_ = 100;
                        }

                        // A next of 0 gives a target of 0 instead of a division.
                        gauge_end_ = now_next_ == 0 ? 0.0f : (float)now_exp_ / (float)now_next_;

                        get_exp = gauge_end_ - gauge_;

                        speed_ = (get_exp / time_) * Time.deltaTime;
                    }

                    // The loop ends here only once the shown level is after_level. On earlier
                    // levels the gauge keeps climbing into the level-up branch.
                    if (gauge_ >= gauge_end_)
                    {
                        if (now_level_ == after_level_)
                        {
                            gauge_ = gauge_end_;
                            is_end = true;
                        }
                    }

                    exp_gauge_.now = gauge_;

                    if (is_end)
                    {
                        break;
                    }

                    yield return null;
                }

                setLevelText(after_level_.ToString());
                setNextText((after_next_ == 0 ? 0 : after_next_ - after_exp_).ToString());

                // open_ switches to the after state only on this path, after the animation.
                open_.SetActive(after_open_);
            }

            yield return null;

            if (callback != null)
            {
                callback();
            }

            yield return null;
        }

        private void
        setLevelText(String in_text)
        {
            if (text_level_ != null)
            {
                text_level_.text = in_text;
            }
        }

        private void
        setNextText(String in_text)
        {
            if (text_next_ != null)
            {
                text_next_.text = in_text;

                // Activated on every update, so the value shows even if the object starts hidden.
                text_next_.gameObject.SetActive(true);
            }
        }
    }
}
