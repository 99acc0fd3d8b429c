/*
 * Drives a card's fade. _start_alpha_anim sets the root sprite's starting alpha, plays the alpha
 * animation forward or reversed, and enables this component. Update then copies the root sprite's
 * colour onto every child tk2dSprite each frame, and disables the component once the animation
 * ends.
 */
using UnityEngine;

namespace ellania.Gasha
{
    public class GashaDirecCardAnimControl : MonoBehaviour {
        private tk2dSpriteAlphaAnimation    alpha_anim_;
        private ScaleAnimation  scale_anim_;
        private tk2dSprite      sprite_;

        private void _start_alpha_anim(bool bReverse) {
            if (!bReverse) {
                // A fade in starts from alpha 0 and a fade out from alpha 1, so a run never begins
                // from a colour left half-faded by an earlier run.
                sprite_.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
                alpha_anim_.play();
            } else {
                sprite_.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                alpha_anim_.reverse();
            }
            enabled = true;
        }

        private void _start_scale_anim() {
            scale_anim_.play();
        }

        private void Update() {
            Color c = sprite_.color;
            // GetComponentsInChildren includes this object's own sprite, so that sprite is also
            // set to its own colour. The list is fetched every frame, so children added mid-fade
            // are coloured too.
            tk2dSprite[] sprites = gameObject.GetComponentsInChildren<tk2dSprite>();
            foreach (tk2dSprite sprite in sprites) {
                sprite.color = c;
            }
            if (alpha_anim_.isEnd()) {
                enabled = false;
            }
        }

        private void Awake() {
            alpha_anim_ = gameObject.GetComponent<tk2dSpriteAlphaAnimation>();
            scale_anim_ = gameObject.GetComponent<ScaleAnimation>();

            sprite_     = gameObject.GetComponent<tk2dSprite>();
        }
    }
}
