/*
 * Animates a character's experience gauge and level text from the before values to the after
 * values. A caller sets the before_ and after_ fields, max_level and character_id through the
 * write-only properties. It calls Init to show the starting state, then PlayCountUp with a
 * BattleResultBase whose is_touch skips ahead. countUp fills the gauge over about time_ seconds
 * per segment. Each time the gauge reaches its maximum, it plays the level-up move, fade, sound
 * and voice, raises the level and refills toward the next target. This repeats until the level
 * equals after_level, and then the optional callback runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ellania.Battle
{
    public class BattleResultCharacterLevel : MonoBehaviour
    {
        public delegate void Callback();

        /// <summary>
        /// Seconds one gauge segment should take. speed_ is derived from it once per segment, using
        /// the frame time at that moment.
        /// </summary>
        private float time_ = 1.0f;

        private BattleResultBase result_base_;

        private PointMoveAnimation level_up_point_move_;
        private tk2dSpriteAlphaAnimation level_up_alpha_anim_;

        /// <summary>
        /// gauge_ is the current fill, gauge_end_ is the fill the current segment aims for, and
        /// speed_ is the fill added each frame.
        /// </summary>
        private float gauge_;
        private float gauge_end_;
        private float speed_;

        private int character_id_;

        private int max_level_;
        private int after_exp_;
        private int after_next_;
        private int after_level_;
        private int before_exp_;
        private int before_next_;
        private int before_level_;

        /// <summary>
        /// Track the level being shown during the count-up. now_exp_ and now_next_ only feed
        /// gauge_end_.
        /// </summary>
        private int now_exp_;
        private int now_next_;
        private int now_level_;

        [SerializeField]
        private ClippedSpriteBarGauge exp_gauge_;

        [SerializeField]
        private TextMesh text_level_;

        [SerializeField]
        private TextMesh text_level_max_;

        [SerializeField]
        private TextMesh text_next_;

        [SerializeField]
        private GameObject level_up_;

        public int character_id
        {
            set
            {
                this.character_id_ = value;
            }
        }

        public int max_level
        {
            set
            {
                max_level_ = value;
            }
        }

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

        public void Init()
        {
            setLevelMaxText(max_level_);

            setLevelText(before_level_);
            // Shows the experience still needed, next minus exp; for example, exp 30 with next 100
            // shows 70. A next of 0 shows 0.
            setNextText(before_next_ == 0 ? 0 : before_next_ - before_exp_);

            // The empty gauge is chosen by after_level_ equalling the max. Otherwise the fill is
            // exp/next; for example, 30/100 gives 0.3.
            if (after_level_ != max_level_)
            {
                gauge_ = (float)before_exp_ / (float)before_next_;
            }
            else
            {
                gauge_ = 0.0f;
            }

            exp_gauge_.now = gauge_;

            // The level-up object must carry both animation components. countUp uses these cached
            // references when a level-up happens, so Init must run before PlayCountUp.
            level_up_point_move_ = level_up_.GetComponent<PointMoveAnimation>();
            level_up_alpha_anim_ = level_up_.GetComponent<tk2dSpriteAlphaAnimation>();
        }

        public void PlayCountUp(Callback callback = null, BattleResultBase in_base = null)
        {
            // The base's is_touch is read on every pass of the count-up loop to skip the
            // animation.
            result_base_ = in_base;

            this.StartCoroutine(countUp(callback));
        }

        private IEnumerator countUp(Callback callback = null)
        {
            setLevelMaxText(max_level_);

            setLevelText(before_level_);
            setNextText(before_next_ == 0 ? 0 : before_next_ - before_exp_);

            // A character already at max level skips the whole animation and keeps the texts set
            // above; the callback still runs.
            if (before_level_ != max_level_)
            {
                now_level_ = before_level_;

                gauge_ = (float)before_exp_ / (float)before_next_;
                gauge_end_ = (float)after_exp_ / (float)after_next_;

                // When the level changes, the first segment fills to the gauge maximum instead of
                // the after ratio, so the level-up branch fires.
                if (before_level_ != after_level_)
                {
                    gauge_end_ = exp_gauge_.max;
                }

                float get_exp = gauge_end_ - gauge_;

                // The step comes from a single frame time. For example, filling 0.3 to 1.0 at 1/60
                // s gives 0.7/1 × 1/60 ≈ 0.0117 per frame, or about 60 frames. The real duration
                // changes if later frames take longer or shorter.
                speed_ = (get_exp / time_) * Time.deltaTime;

                yield return null;

                while (true)
                {
                    bool is_end = false;

                    gauge_ += speed_;

                    // A touch snaps gauge_ to this segment's target, capped at the max, and ends
                    // the loop after this pass's level-up handling.
                    if (result_base_.is_touch)
                    {
                        gauge_ = gauge_end_;

                        if (gauge_ >= exp_gauge_.max) gauge_ = exp_gauge_.max;

                        exp_gauge_.now = gauge_;

                        is_end = true;
                    }

                    // Tests exp_gauge_.now, which was set from gauge_ at the end of the previous
                    // pass, or just above on a touch. Without a touch, the level-up therefore
                    // starts one frame after gauge_ reaches the target.
                    if (exp_gauge_.now >= exp_gauge_.max)
                    {
                        // Waits for the move to point 0 to finish before the sound and voice. It
                        // then moves to point 1 while the alpha animation plays, and both must end
                        // before the alpha is reversed.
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

                        _playLevelUpVoice(character_id_);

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

                        // An untouched run restarts the gauge empty for the next level. After a
                        // touch the gauge stays full until the end check below sets it to the
                        // final target.
                        if (!is_end)
                        {
                            gauge_ = 0.0f;
                        }

                        // On a skip the displayed level jumps straight to after_level, and
                        // now_level_ follows it.
                        int l_now_level = ++now_level_;
                        if (is_end)
                        {
                            l_now_level = this.after_level_;
                            now_level_ = l_now_level;
                        }

                        setLevelText(l_now_level);

                        if (l_now_level == after_level_)
                        {
                            now_next_ = after_next_;
                            now_exp_ = after_exp_;
                        }
                        else
                        {
                            // Levels passed on the way use 10 × level for both exp and next, a
                            // target ratio of 1.0. Going from level 3 to 6, levels 4 and 5 each
                            // refill to 1.0 before level 6 fills to after_exp/after_next.
                            now_exp_ = 10 * l_now_level;

                            now_next_ = 10 * l_now_level;
                        }

                        // A next of 0 gives a target of 0 instead of a division.
                        gauge_end_ = now_next_ == 0 ? 0.0f : (float)now_exp_ / (float)now_next_;

                        get_exp = gauge_end_ - gauge_;

                        speed_ = (get_exp / time_) * Time.deltaTime;
                    }

                    // Reaching the target ends the loop only on the final level. On earlier levels
                    // the gauge keeps growing until the level-up branch catches it.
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

                // On this path the final texts come from the after values, whatever the loop
                // showed last.
                setLevelText(after_level_);
                setNextText(after_next_ == 0 ? 0 : after_next_ - after_exp_);
            }

            yield return null;

            if (callback != null)
            {
                callback();
            }

            yield return null;
        }

        private void
        setLevelText(int in_num)
        {
            if (text_level_ != null)
            {
                text_level_.text = in_num.ToString();
            }
        }

        private void
        setLevelMaxText(int in_num)
        {
            if (text_level_max_ != null)
            {
                text_level_max_.text = in_num.ToString();
            }
        }

        private void
        setNextText(int in_num)
        {
            if (text_next_ != null)
            {
                text_next_.text = in_num.ToString();

                // The next-text object is activated on every update, so it shows even if it starts
                // inactive.
                text_next_.gameObject.SetActive(true);
            }
        }

        private void
        _playLevelUpVoice(int in_character_id)
        {
            // Loads the clip at the battle settings' voice path from the matching party member's
            // assets. With no matching member or no clip, no voice plays.
            AudioClip ac = null;

            String file_path = BattleScene.instance.settings.level_up_voice_;

            Character current_character = _getCharacter(in_character_id);

            if (current_character == null)
            {
                return;
            }

            ac = current_character.LoadAsset(file_path, typeof(AudioClip)) as AudioClip;

            if (ac == null)
            {
                return;
            }

            GameSystem.instance.audio_system.PlayVoice(ac);
        }

        /// <summary>
        /// Searches the player party in order, skipping slots without data, and returns the first
        /// member whose id matches, or null.
        /// </summary>
        private Character _getCharacter(int in_character_id)
        {
            Character[] characters = BattleScene.instance.player_party.characters;
            foreach (var character in characters)
            {
                if (character.data == null)
                {
                    continue;
                }

                if (in_character_id == character.data.character_id_)
                {
                    return character;
                }
            }

            return null;
        }

    }
}
