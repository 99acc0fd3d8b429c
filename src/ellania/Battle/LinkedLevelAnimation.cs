/*
 * Shows a level from 0 to 9 on a sprite, moving the shown level toward the target one step at a
 * time. Set or SetDirect stores the target in now_. While delayed_ differs from it, Update moves
 * delayed_ one step every time_ seconds; each step swaps the sprite, pops the scale to scale_ and
 * eases it back, and drives the effect animation. The max effect object shows at level 9, and
 * Update disables the component once the two values match.
 */
using UnityEngine;

namespace ellania.Battle
{
    /// <summary>
    ///	LinkedLevelAnimation
    /// </summary>
    public class LinkedLevelAnimation : MonoBehaviour
    {
        [SerializeField]
        private tk2dSprite sprite_ = null;
        
        [SerializeField]
        private GameObject max_effect_ = null;
        
        [SerializeField]
        private LinkedLevelEffectAnimation effect_animation_ = null;
        
        /// <summary>
        ///	セット
        /// </summary>
        public void Set( int level )
        {
            // An inactive object gets no Update calls, so stepping is skipped and the level is
            // applied at once.
            if ( gameObject.activeInHierarchy )
            {
                InternalSet ( level );
            }
            else
            {
                SetDirect ( level );
            }
        }
        
        /// <summary>
        ///	直接値を設定する
        /// </summary>
        public void SetDirect( int level )
        {
            InternalSet ( level );
            // Jumps the shown level straight to the target without stepping.
            delayed_ = now_;
            enabled = false;
            // Below the top level, any effect still showing is faded out.
            if ( delayed_ < 9 && effect_animation_ != null )
            {
                effect_animation_.Reset ( true );
            }
            UpdateSprite ();
            CheckMaxEffect();
            // Setting timer_ to time_ means the next change steps immediately instead of waiting a
            // full interval.
            timer_ = time_;
            transform.localScale = Vector3.one;
        }
        
        /// <summary>
        /// 内部セット
        /// </summary>
        private void InternalSet( int level )
        {
            // Levels are clamped to 0..9, and the component enables itself only while a step is
            // still needed.
            now_ = Mathf.Clamp ( level, 0, 9 );
            enabled = ! ( delayed_ == now_ );
        }
        
        /// <summary>
        ///	スプライトを更新する
        /// </summary>
        private void UpdateSprite()
        {
            // Sprite names run from battle_launch_lv1 for level 0 to battle_launch_lv10 for level
            // 9.
            sprite_.spriteId = sprite_.GetSpriteIdByName ( "battle_launch_lv" + ( 1 + delayed_ ) );
        }
        
        /// <summary>
        ///	最大エフェクトをチェック
        /// </summary>
        private void CheckMaxEffect()
        {
            if ( max_effect_ != null )
            {
                max_effect_.SetActive ( gameObject.activeInHierarchy && delayed_ >= 9 );
            }
        }
        
        [SerializeField]
        private float time_ = 0.2f;
        
        [SerializeField]
        private float scale_ = 2.0f;

        // タイマー
        private int delayed_ = 0;
        private int now_ = 0;
        private float timer_ = 0.0f;

        private void Update ()
        {
            // アニメーションタイマー
            timer_ += Time.deltaTime;
            if ( timer_ < time_ )
            {
                // Scale falls linearly from scale_ to 1 over time_. Example with scale_ 2 and
                // time_ 0.2: at timer 0.1 the scale is 1.5.
                transform.localScale = Vector3.one * ( 1.0f + ( scale_ - 1.0f ) * ( 1.0f - timer_ / time_ ) );
            }
            else
            {
                // その他を計算
                enabled = ! ( delayed_ == now_ );
                if ( enabled )
                {
                    if ( delayed_ < now_ )
                    {
                        ++ delayed_;
                        if ( effect_animation_ != null )
                        {
                            // Stepping up flashes the effect. It fades out, except on reaching 9,
                            // where it stays shown.
                            effect_animation_.Set ( delayed_ < 9 );
                        }
                    }
                    else
                    {
                        -- delayed_;
                        if ( effect_animation_ != null )
                        {
                            // Stepping down fades any effect that is showing.
                            effect_animation_.Reset ( true );
                        }
                    }
                    UpdateSprite ();
                    CheckMaxEffect();
                    // Restarts the pop. Example: going from 2 toward 5 takes three steps, one
                    // every time_ seconds.
                    timer_ = 0;
                    transform.localScale = Vector3.one * scale_;
                }
                else
                {
                    // Nothing is left to do: the component has just disabled itself, and the scale
                    // is reset.
                    timer_ = time_;
                    transform.localScale = Vector3.one;
                }
            }
        }
    }
}
