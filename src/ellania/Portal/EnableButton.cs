/*
 * Button that shows its state by swapping its tk2d sprite and sizing its BoxCollider2D: on uses
 * the on image with a tap area, off uses the off image with a zero-size collider. Awake caches
 * both components from the same GameObject, so setButtonEnable needs Awake to have run.
 */
using UnityEngine;



namespace ellania.Portal {
    [System.Serializable]
    public class EnableButton : MonoBehaviour {
        tk2dSprite      sprite_;
        BoxCollider2D   collider_;

        [SerializeField] string  on_image_name_  = string.Empty;
        [SerializeField] string  off_image_name_ = string.Empty;
        /// <summary>
        /// A non-zero size here is used instead of the sprite bounds when the button turns on.
        /// </summary>
        [SerializeField]
        Vector3                  collider_size_  = Vector3.zero;
        

        public BoxCollider2D button_collider {
            get { return collider_; }
        }

        public void setButtonEnable( bool in_enable) {
            if ( in_enable) {
                if ( collider_size_.magnitude != 0f) {
                    sprite_.spriteId    = sprite_.GetSpriteIdByName( on_image_name_);
                    collider_.size      = new Vector3( collider_size_.x, collider_size_.y, 0.01f);
                }
                else {
                    sprite_.spriteId    = sprite_.GetSpriteIdByName( on_image_name_);
                    Bounds  collider    = sprite_.GetBounds();
                    collider_.size      = new Vector3( collider.size.x, collider.size.y, 0.01f);
                }
            }
            else {
                sprite_.spriteId    = sprite_.GetSpriteIdByName( off_image_name_);
                // A zero size leaves the collider enabled but with no area to hit.
                collider_.size      = Vector3.zero;
            }
        }

        void Awake() {
            sprite_     = gameObject.GetComponent<tk2dSprite>();
            collider_   = gameObject.GetComponent< BoxCollider2D>();
        }
    }
}
