/*
 * Loops a pulse on one sprite: every time_ seconds it fades from opaque to clear while growing
 * from scale 1 to scale_. Example with time_ 1 and scale_ 1.5: at 0.25 s alpha is 0.75 and scale
 * is 1.125. OnEnable restarts the cycle at full alpha and unit scale.
 */
using UnityEngine;

namespace ellania.Battle
{
    /// <summary>
    ///	GutsGaugeのエフェクト
    /// </summary>
    public class GutsGaugeButtonEffect : MonoBehaviour
    {
        [SerializeField]
        private tk2dSprite sprite_ = null;

        [SerializeField]
        private float time_ = 1.0f;

        // タイマー
        private float timer_ = 0.0f;
        
        [SerializeField]
        private float scale_ = 1.5f;

        private void Update ()
        {
            timer_ += Time.deltaTime;
            if ( timer_ >= time_ )
            {
                // Subtracting keeps the leftover time, so the cycles stay evenly spaced.
                timer_ -= time_;
            }
            
            var rate = timer_ / time_;
            sprite_.color = new Color ( 1.0f, 1.0f, 1.0f, 1.0f - rate );
            
            float scale = Mathf.Lerp ( 1.0f, scale_, rate );
            sprite_.scale = new Vector3 ( scale, scale, 1.0f );
        }
        
        private void OnEnable ()
        {
            timer_ = 0.0f;
            sprite_.color = new Color ( 1.0f, 1.0f, 1.0f, 1.0f );
            sprite_.scale = Vector3.one;
        }
    }
}
