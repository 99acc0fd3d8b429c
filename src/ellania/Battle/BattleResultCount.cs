/*
 * Counts a value up frame by frame: add_ drains toward zero by speed_ while now_ rises by the same
 * step and next_ falls. Each time next_ reaches zero, next_ resets to 100, count_ goes up by one
 * and the gauge empties. The starting values come from the field initialisers. While the result
 * base is touched, the per-frame wait is skipped, so the remaining steps run within one frame. The
 * callback runs once add_ is used up.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ellania.Battle
{
    public class BattleResultCount : MonoBehaviour
    {
        public delegate void Callback();

        private int speed_ = 1;
        private int add_ = 1000;
        private int next_ = 100;
        private float gauge_;
        private int now_;
        private int count_;

        [SerializeField]
        private ClippedSpriteBarGauge user_gauge_;

        [SerializeField]
        private TextMesh text_add_;

        [SerializeField]
        private TextMesh text_now_;

        [SerializeField]
        private TextMesh text_next_;

        [SerializeField]
        private TextMesh text_count_;

        /// <summary>
        /// Serialized, but PlayCountUp replaces it with its in_base argument.
        /// </summary>
        [SerializeField]
        private BattleResultBase result_base_;

        public void PlayCountUp(Callback callback = null, BattleResultBase in_base = null)
        {
            result_base_ = in_base;

            this.StartCoroutine(countUp(callback));
        }

        private IEnumerator countUp(Callback callback = null)
        {
            int temp = 1;
            setText();

            while (true)
            {
                // With temp 1 and speed 1, each step adds 0.01, so after 100 steps the gauge is
                // about 1.0 just as next_ reaches 0 and resets.
                gauge_ += (float)speed_ / (float)(100 * temp);
                now_ += speed_;
                add_ -= speed_;
                next_ -= speed_;

                if (next_ <= 0)
                {
                    next_ = 100;
                    count_++;
                    gauge_ = 0.0f;
                }

                user_gauge_.now = gauge_;

                setText();

                // With add_ 1000 and speed 1, the loop runs 1000 steps, or 1000 frames if
                // untouched, and count_ ends at 10.
                if (add_ <= 0)
                {
                    break;
                }
                else
                {
                    if (!result_base_.is_touch)
                    {
                        yield return null;
                    }
                }
            }

            if (callback != null)
            {
                callback();
            }

            yield return null;
        }

        private void setText()
        {
            if (text_add_ != null)
            {
                text_add_.text = add_.ToString();
            }

            if (text_now_ != null)
            {
                text_now_.text = now_.ToString();
            }

            if (text_next_ != null)
            {
                text_next_.text = next_.ToString();
            }

            if (text_count_ != null)
            {
                text_count_.text = count_.ToString();
            }
        }
    }
}
