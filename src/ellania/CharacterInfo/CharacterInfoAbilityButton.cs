/*
 * A Unity button for one ability on the character info screen. setValid toggles the BoxCollider2D
 * on object_ and dims or restores the sprites and the name text. setType picks a type icon. The
 * protected push handlers either open a balloon with the ability's text or choose a lock popup
 * type and signal the PlayMaker FSM. Opening the balloon raises the shared cover collider and
 * hooks the balloon's close event and the Android back key. OnBalloonWindowClose undoes each of
 * those steps and sends "Back" to the FSM.
 */
using UnityEngine;
using System;

namespace ellania.CharacterInfo
{
    public class CharacterInfoAbilityButton : MonoBehaviour
    {
        [SerializeField] TextMesh name_;
        [SerializeField] GameObject object_;
        [SerializeField] tk2dSprite sprite_;
        [SerializeField] int button_id_;
        [SerializeField] CharacterInfoBalloonWindow balloon_window_;
        [SerializeField] string type_sprite_name_;
        [SerializeField] tk2dSprite type_sprite_;
        [SerializeField] GameObject lock_;
        [SerializeField] protected PlayMakerFSM fsm_;

        /// <summary>
        /// Grey at 0.7 with alpha 0.7. It is used directly as the disabled sprite colour and
        /// multiplied into the name colour, and it is protected so subclasses can dim with the same
        /// value.
        /// </summary>
        protected Color disable_color_ = new Color(0.7f, 0.7f, 0.7f, 0.7f);
        /// <summary>
        /// Both colours are filled on the first setNameColor call and are never refreshed after
        /// that.
        /// </summary>
        private Color disable_font_color_;
        private Color name_color_;
        private AbilityBase ability_;
        /// <summary>
        /// Records the last setValid value, so setEnable can keep an invalid button's collider
        /// untouched.
        /// </summary>
        private bool valid_;
        private bool is_init_color_;
        /// <summary>
        /// Starts at 1 and is passed with the ability to CardUtility.getAbilityText when the
        /// balloon opens.
        /// </summary>
        private int ability_level_ = 1;

        public tk2dSprite sprite
        {
            get
            {
                return sprite_;
            }
        }

        public AbilityBase ability
        {
            get
            {
                return ability_;
            }
            set
            {
                ability_ = value;
            }
        }

        public int ability_level
        {
            get
            {
                return ability_level_;
            }
            set
            {
                ability_level_ = value;
            }
        }

        public int button_id
        {
            get
            {
                return button_id_;
            }
        }

        public void setName(string name)
        {
            if (name_ != null)
            {
                name_.text = name;
            }
        }

        /// <summary>
        /// The collider and colours change before valid_ is stored, so the colour helpers always
        /// see the new flag as a parameter, not through the field.
        /// </summary>
        public virtual void setValid(bool valid)
        {
            setEnableCollider(valid);
            setSpriteColor(sprite_, valid);
            setSpriteColor(type_sprite_, valid);
            setNameColor(valid);
            valid_ = valid;
        }

        public virtual void setLock(bool is_lock)
        {
            if (lock_ != null)
            {
                lock_.SetActive(is_lock);
            }
        }

        public virtual void setType(int type)
        {
            // A type of 0 shows the same icon as 1. For example, type 0 selects type_sprite_name_
            // + "1", and type 3 selects type_sprite_name_ + "3".
            if (type == 0)
            {
                type = 1;
            }

            type_sprite_.SetSprite(type_sprite_name_ + type.ToString());
        }
        public void setEnable(bool enabled)
        {
            // An invalid button's collider stays as setValid left it, so a general enable cannot
            // make it clickable.
            if (valid_)
            {
                setEnableCollider(enabled);
            }
        }

        public bool valid
        {
            get
            {
                return valid_;
            }
            protected set
            {
                valid_ = value;
            }
        }

        protected void openBalloon()
        {
            // If no ability has been assigned, the push does nothing: no cover, no balloon and no
            // FSM event.
            if (ability_ != null)
            {
                Singleton<CharacterInfoMain>.instance.cover_collider.SetActive(true);
                string text = CardUtility.getAbilityText(ability_, ability_level_);
                balloon_window_.Open(text, null, Vector3.zero);
                // Every open adds one handler here and one on the back key. Both are removed only
                // in OnBalloonWindowClose, so the pair stays balanced only if the balloon reports
                // its close.
                balloon_window_.on_closed += OnBalloonWindowClose;
                Singleton<CharacterInfoMain>.instance.android_back_key.back += _pushAndroidBackKey;
                fsm_.SendEvent("Balloon");
            }
        }

        protected void setEnableCollider(bool enabled)
        {
            // object_ must carry a BoxCollider2D, which is looked up on every call.
            object_.GetComponent<BoxCollider2D>().enabled = enabled;
        }

        void setSpriteColor(tk2dSprite in_sprite, bool valid)
        {
            if (in_sprite != null)
            {
                float alpha = in_sprite.color.a;

                // Below 0.4 alpha the sprite counts as mid-fade, so only RGB changes and the
                // current alpha is kept. For example, alpha 0.2 made invalid becomes (0.7, 0.7,
                // 0.7, 0.2). Otherwise alpha also jumps to 1 or 0.7.
                if (alpha < 0.4f)
                {
                    in_sprite.color = valid ? new Color(1, 1, 1, alpha) : new Color(disable_color_.r, disable_color_.g, disable_color_.b, alpha);
                }
                else
                {
                    in_sprite.color = valid ? Color.white : disable_color_;
                }
            }
        }

        void setNameColor(bool valid)
        {
            if (name_ != null)
            {
                // The colour is captured once, from the text's first state, so later calls restore
                // that colour and not an already-dimmed one. A white name gives (0.7, 0.7, 0.7,
                // 0.7) as its disabled colour.
                if (!is_init_color_)
                {
                    name_color_ = name_.color;
                    disable_font_color_ = name_color_ * disable_color_;
                    is_init_color_ = true;
                }
                float alpha = name_.color.a;

                // Text uses a 0.45 fade threshold, while sprites use 0.4.
                if (alpha < 0.45f)
                {
                    name_.color = valid ? new Color(name_color_.r, name_color_.g, name_color_.b, alpha) : new Color(disable_font_color_.r, disable_font_color_.g, disable_font_color_.b, alpha);
                }
                else
                {
                    name_.color = valid ? name_color_ : disable_font_color_;
                }
            }
        }

        protected void _pushAbility()
        {
            openBalloon();
            Singleton<CharacterInfoMain>.instance.playSe("select");
        }
        protected void _pushAbilityLock()
        {
            // Button id 0 gets the ability-lock popup, and any other id gets the awakening-lock
            // popup.
            Singleton<CharacterInfoMain>.instance.popup.current_type = (button_id_ == 0 ? CharacterInfoPopup.Type.AbilityLock : CharacterInfoPopup.Type.AwakeningLock);
            fsm_.SendEvent("Popup");
            Singleton<CharacterInfoMain>.instance.playSe("select");
        }
        protected void _pushFriendLock()
        {
            Singleton<CharacterInfoMain>.instance.popup.current_type = CharacterInfoPopup.Type.FriendLock;
            fsm_.SendEvent("Popup");
            Singleton<CharacterInfoMain>.instance.playSe("select");
        }
        protected void _pushFreeLock()
        {
            Singleton<CharacterInfoMain>.instance.popup.current_type = CharacterInfoPopup.Type.FreeLock;
            fsm_.SendEvent("Popup");
            Singleton<CharacterInfoMain>.instance.playSe("select");
        }

        /// <summary>
        /// Reverses every step of openBalloon so the next open starts from a clean subscription
        /// state.
        /// </summary>
        void OnBalloonWindowClose()
        {
            Singleton<CharacterInfoMain>.instance.cover_collider.SetActive(false);
            balloon_window_.on_closed -= OnBalloonWindowClose;
            Singleton<CharacterInfoMain>.instance.android_back_key.back -= _pushAndroidBackKey;
            fsm_.SendEvent("Back");
        }

        void _pushAndroidBackKey()
        {
            // The balloon only closes from its fully open state, so a back press during its open
            // animation is ignored.
            balloon_window_.Close();
        }
    }
}
