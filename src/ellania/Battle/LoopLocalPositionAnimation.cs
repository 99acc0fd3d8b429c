/*
 * Moves an object in a straight line in local space, from its starting local position to to_ over
 * time_ seconds, then jumps back and repeats. Initialize captures the start position once, and
 * UpdateAnimation advances the timer. timer_offset_ lets copies start at different points of the
 * cycle. The component drives itself from Update, and other code can also call UpdateAnimation
 * with its own delta.
 */
using UnityEngine;

namespace ellania.Battle
{
    /// <summary>
    ///	LoopLocalPositionAnimation
    /// </summary>
    public class LoopLocalPositionAnimation : MonoBehaviour
    {
        /// <summary>
        ///	最初の座標
        /// </summary>
        private Vector3 from_ = Vector3.zero;
        
        /// <summary>
        ///	最後の座標
        /// </summary>
        [SerializeField]
        private Vector3 to_ = Vector3.zero;
        
        /// <summary>
        ///	移動にかかる時間
        /// </summary>
        [SerializeField]
        private float time_ = 1.0f;

        /// <summary>
        ///	初期化
        /// </summary>
        public void Initialize()
        {
            // this_transform_ also serves as the initialized flag, so later calls keep the first
            // captured position.
            if ( this_transform_ == null )
            {
                this_transform_ = base.transform;
                from_ = this_transform_.localPosition;
                // Example with time_ 1 and timer_offset_ 0.5: the object starts halfway to to_.
                timer_ = timer_offset_;
            }
        }

        /// <summary>
        ///	アニメーション中の更新
        /// </summary>
        public void UpdateAnimation( float delta_time )
        {
            // 初期化前なら何もしません
            if ( this_transform_ == null )
            {
                return;
            }

            timer_ += delta_time;
            if ( timer_ >= time_ )
            {
                // Wrapping returns rate to near 0, so the position snaps back to from_ each cycle.
                timer_ -= time_;
            }
            var rate = timer_ / time_;
            this_transform_.localPosition = Vector3.Lerp( from_, to_, rate );
        }

        /// 
        /// 作成すうちのアニメーションの始まるタイミングをずらすために使用
        ///
        [SerializeField]
        private float timer_offset_;
        private float timer_ = 0.0f;
        private Transform this_transform_;
        
        /// <summary>
        /// 開始
        /// </summary>
        private void Start ()
        {
            Initialize();
        }

        /// <summary>
        ///	更新
        /// </summary>
        private void Update ()
        {
            UpdateAnimation ( Time.deltaTime );
        }
    }
}
