/*
 * Extends PointMoveAnimation with a swappable title sprite and a delayed move. setTitleID shows
 * the sprite named at that index of sprite_name_list_. setPointAndDelay queues a setPoint call,
 * which Update fires once the delay has passed.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ellania.Map
{
    public class SceneTitleMoveAnimation : PointMoveAnimation
    {
        [SerializeField]
        private tk2dSprite sprite_;

        [SerializeField]
        private List<string> sprite_name_list_ = new List<string>();

        private int sprite_count_ = 0;

        private int point_idx_ = 0;
        private float next_timer_ = 0f;
        private float delay_time_ = 0f;
        private bool is_delay_ = false;
        
        /// <summary>
        /// in_title_id is used directly as a list index, so it must run from 0 to the list count
        /// minus one.
        /// </summary>
        public void setTitleID(int in_title_id)
        {
            sprite_count_ = in_title_id;
            _spriteChange();
        }

        public void setPointAndDelay(int in_point_idx, float in_delay_time)
        {
            is_delay_ = true;
            next_timer_ = 0;
            point_idx_ = in_point_idx;
            delay_time_ = in_delay_time;
        }
        
        /// <summary>
        /// Start clears any pending delay, so a setPointAndDelay call made before Start is dropped.
        /// </summary>
        protected override void Start()
        {
            is_delay_ = false;
            base.Start();
        }
        
        protected override void Update()
        {
            base.Update();
            
            if (is_delay_)
            {
                next_timer_ += Time.deltaTime;
                // The test is strictly greater than. With a delay of 0, the move fires on the
                // first update with a positive deltaTime. Calling setPointAndDelay again restarts
                // the wait.
                if (next_timer_ > delay_time_)
                {
                    is_delay_ = false;
                    setPoint(point_idx_);
                }
            }
            
        }

        private void _spriteChange()
        {
            sprite_.spriteId = sprite_.GetSpriteIdByName(sprite_name_list_[sprite_count_]);
        }
    }
}
