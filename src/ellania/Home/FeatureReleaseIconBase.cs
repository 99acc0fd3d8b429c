/*
 * Base for home-screen icons of features that unlock: is_feature_release_ records the unlock, the
 * sprite switches between the on and off names, and the collider takes taps. setFeatureOpen sets
 * all three, and later setButtonEnable calls cannot turn the collider on while the feature is
 * locked.
 */
using UnityEngine;
using ellania.Portal;

namespace ellania.Home
{
    /// <summary>
    /// 機能解放アイコンの基底クラス
    /// </summary>
    public class FeatureReleaseIconBase : MonoBehaviour
    {
        [SerializeField] tk2dSprite icon_ = null;
        [SerializeField] BoxCollider2D collider_ = null;
        /// <summary>
        /// Names looked up in the icon's tk2d sprite collection: on_sprite_name_ for an unlocked
        /// feature, off_sprite_name_ otherwise.
        /// </summary>
        [SerializeField] string on_sprite_name_ = string.Empty;
        [SerializeField] string off_sprite_name_ = string.Empty;

        /// <summary>
        /// 機能が解放されているか
        /// </summary>
        protected bool is_feature_release_;
        public bool is_feature_release {
            get { return is_feature_release_; }
        }

        public virtual void setFeatureOpen( bool in_is_open)
        {
            is_feature_release_ = in_is_open;

            setColliderEnable( in_is_open);
            setButtonIcon( in_is_open);
        }

        public virtual void setButtonEnable(bool in_enable)
        {
            //入れられていない場合
            if(!is_feature_release_)
            {
                // A locked feature keeps its collider off whatever in_enable is.
                setColliderEnable(false);
            }
            else
            {
                setColliderEnable(in_enable);
            }
        } 

        protected void setColliderEnable( bool in_enabled) {
            if( collider_ == null){
                // Logs when the collider was not assigned in the inspector.
                Debug.LogError( " collider_ is None !! ");
            }
            collider_.enabled = in_enabled;
        }

        protected void setButtonIcon( bool in_enabled) {
            if( in_enabled) {
                icon_.spriteId = icon_.GetSpriteIdByName( on_sprite_name_);
            }
            else {
                icon_.spriteId = icon_.GetSpriteIdByName( off_sprite_name_);
            }
        }
    }
}
