/*
 * One tab in the settings tab strip. Pressing it stores its number in the owning group's
 * push_tab_button, which a state polls. setButtonEnable changes the sprite, the animation and the
 * collider to mark the tab as current or not current.
 */
using UnityEngine;

namespace ellania.Tournament.Setting
{
    /// <summary>
    /// 制限設定のタブボタン.
    /// </summary>
    [System.Serializable]
    public class TabButton : MonoBehaviour
    {
        [SerializeField] int button_number_;
        [SerializeField] TabButtonGroup owner_;

        [SerializeField] tk2dSprite button_;

		[SerializeField] string sprite_off_name_	= "strongest_setteing_tab00_off";
		[SerializeField] string sprite_on_name_		= "strongest_setteing_tab00";
		
        BoxCollider2D collider_;
        /// <summary>
        /// False while this tab is the current one; setColliderEnable reads it.
        /// </summary>
        bool is_enable_ = true;

        public void setButtonEnable(bool in_enable)
        {
            // Enabled means not the current tab, so it gets the off sprite and the slide is
            // reversed.
            if (in_enable)
            {
                button_.spriteId = button_.GetSpriteIdByName(sprite_off_name_);
                gameObject.GetComponent<TranslationAnimation>().reverse();
            }
            else
            {
                button_.spriteId = button_.GetSpriteIdByName(sprite_on_name_);
                gameObject.GetComponent<TranslationAnimation>().play();
            }

            collider_.enabled = in_enable;
            is_enable_ = in_enable;
        }

        /// <summary>
        /// 外部用の値が何故か押せなくなるので以下を使用.
        /// </summary>
        public void setColliderEnable(bool in_enable)
        {
			// Turning the collider off always applies, but turning it on is ignored for the
			// current tab, so a group-wide enable leaves the current tab unpressable.
			if (is_enable_ || !in_enable)
			{
				collider_.enabled = in_enable;
			}
        }

        void Awake()
        {
            collider_ = gameObject.GetComponent(typeof(BoxCollider2D)) as BoxCollider2D;
        }

        void _push()
        {
            // The sortie button is disabled before the tab number is stored.
            if (owner_ != null)
            {
                if (owner_.sortie_button_collider != null)
                    owner_.sortie_button_collider.enabled = false;
                owner_.push_tab_button = button_number_;
            }
            else
            {
                Debug.LogWarning("owner not found...");
            }
        }
    }
}
