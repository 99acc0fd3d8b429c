/*
 * Fades a row of arrow sprites in a repeating wave. One timer loops over time_ seconds, and each
 * arrow reads it shifted interval_ further than the arrow before it, so each arrow's alpha runs
 * from start_alpha_ to end_alpha_ at its own phase. Start puts the shared override material on
 * every arrow's renderer once.
 */
using UnityEngine;

namespace ellania.Battle
{
    // 矢印.
    public class ArrowsAnimation : MonoBehaviour
    {
        // 矢印スプライト配列.
        [SerializeField]
        private tk2dSprite[] arrow_sprites_ = new tk2dSprite[] { };

        // 更新時間
        [SerializeField]
        private float time_ = 1f;

        // 更新間隔
        [SerializeField]
        private float interval_ = 0.2f;

        // 開始時の透明度
        [SerializeField]
        private float start_alpha_ = 1f;

        // 終了時の透明度.
        [SerializeField]
        private float end_alpha_ = 0f;

        private float timer_ = 0f;

        // 上書きマテリアル.
        [SerializeField]
        private Material override_material_ = null;

        // start.
        private void Start()
        {
            for (int index = 0; index < arrow_sprites_.Length; ++index)
            {
                arrow_sprites_[index].renderer.material = override_material_;
            }
        }

        // Update.
        private void Update()
        {
            // タイマー.
            timer_ += Time.deltaTime;
            // オーバーしたら戻す.
            if (timer_ >= time_)
            {
                // Subtracting time_ instead of zeroing the timer keeps the overshoot, so the cycle
                // does not drift with frame length.
                timer_ -= time_;
            }

            // 矢印の更新.
            float timer = timer_;
            // With time_ 1, interval_ 0.2, start 1, end 0 and timer_ 0.3, the arrows get alpha
            // 0.7, 0.5, 0.3 and 0.1. A fifth arrow would reach phase 1.1, wrap to 0.1 and show
            // 0.9.
            for (int index = 0; index < arrow_sprites_.Length; ++index)
            {
                arrow_sprites_[index].color = new Color(1f, 1f, 1f, start_alpha_ + (end_alpha_ - start_alpha_) * (timer / time_));
                timer += interval_;
                // オーバーしたら戻す.
                if (timer >= time_)
                {
                    timer -= time_;
                }
            }
        }
    }
}
