/*
 * Shows a set of sprites at full alpha and can fade them out. Set activates them; with fadeout,
 * Update lowers alpha linearly over fade_time_ and then deactivates the object. Reset fades out or
 * hides an effect that is active.
 */
using UnityEngine;

namespace ellania.Battle
{
    /// <summary>
    ///	LinkedLevelEffectAnimation
    /// </summary>
    public class LinkedLevelEffectAnimation : MonoBehaviour
    {
        [SerializeField]
        private float fade_time_ = 0.5f;

        [SerializeField]
        private tk2dSprite[] sprites_ = null;

        /// <summary>
        ///	セットする
        /// </summary>
        public void Set( bool fadeout )
        {
            gameObject.SetActive( true );
            SetAlpha ( 1.0f );
            // Without fadeout, Update stays off and the sprites remain fully visible until Reset.
            enabled = fadeout;
            fade_timer_ = 0.0f;
        }
        
        /// <summary>
        ///	リセットする
        /// </summary>
        public void Reset( bool fadeout )
        {
            // An inactive effect is left as it is.
            if ( gameObject.activeSelf )
            {
                if ( fadeout )
                {
                    // fade_timer_ is not reset here, so a fade already in progress continues from
                    // its current alpha.
                    enabled = true;
                }
                else
                {
                    gameObject.SetActive( false );
                }
            }
        }
        
        private float fade_timer_ = 0.0f;

        private void Update ()
        {
            // アニメーションタイマー
            fade_timer_ += Time.deltaTime;
            if ( fade_timer_ < fade_time_ )
            {
                // Example with fade_time_ 0.5: at 0.25 s alpha is 0.5.
                SetAlpha ( 1.0f - fade_timer_ / fade_time_ );
            }
            else
            {
                gameObject.SetActive( false );
            }
        }

        private void SetAlpha ( float alpha )
        {
            var color = new Color ( 1.0f, 1.0f, 1.0f, alpha );
            for ( int i = 0; i < sprites_.Length; ++ i )
            {
                sprites_[i].color = color;
            }
        }
    }
}
