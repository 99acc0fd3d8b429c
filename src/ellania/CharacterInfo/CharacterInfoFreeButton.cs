/*
 * An ability button for a free slot. It adds an empty or filled look, a cursor, and long-press
 * handling to CharacterInfoAbilityButton. Update runs only between _down and _up as a hold timer:
 * holding for 0.5 seconds on a filled slot opens the ability balloon. _pushFree opens the ability
 * window for this slot. _pushChange selects this slot and sends "Change" to the FSM only when the
 * selected slot actually changes.
 */
using UnityEngine;

namespace ellania.CharacterInfo
{
    public class CharacterInfoFreeButton : CharacterInfoAbilityButton
    {
        [SerializeField] GameObject free_text_;
        [SerializeField] GameObject cursor_;
        [SerializeField] FreeAbilityObject free_ability_object_;
        /// <summary>
        /// Set by setFree and setNormal. It decides how setValid(false) draws the button and
        /// whether a long press opens the balloon.
        /// </summary>
        bool is_free_;
        public void setItem(int ability_id,CardData card_data)
        {
            free_ability_object_.setItem(ability_id, card_data);
        }
        /// <summary>
        /// The type goes to free_ability_object_, not to the base class's type sprite.
        /// </summary>
        public override void setType(int in_type)
        {
            free_ability_object_.setType(in_type);
        }
        public void setFree()
        {
            if (sprite != null)
            {
                sprite.SetSprite("detail_list_ability_01");
            }
            free_text_.SetActive(true);
            free_ability_object_.setFree();
            is_free_ = true;
        }
        public void setNormal()
        {
            if (sprite != null)
            {
                sprite.SetSprite("detail_list_ability_00");
            }
            free_text_.SetActive(false);
            is_free_ = false;
        }

        /// <summary>
        /// セットされている技能が使用可能かどうかをテキストなども合わせてセットする
        /// </summary>
        public override void setValid(bool valid)
        {
            // The base dims colours and sets the collider first; the branches below then replace
            // the sprite look. An empty slot is tinted with disable_color_ and keeps its alpha
            // below 0.4. A filled slot switches to the unopen sprite at full white, with the same
            // alpha rule.
            base.setValid(valid);
            free_ability_object_.setValid(valid);
            if (!valid)
            {
                if (sprite != null)
                {
                    float alpha = sprite.color.a;
                    if (is_free_)
                    {
                        if (alpha < 0.4f)
                        {
                            sprite.color = new Color(disable_color_.r, disable_color_.g, disable_color_.b, alpha);
                        }
                        else
                        {
                            sprite.color = disable_color_;
                        }
                    }
                    else
                    {
                        sprite.SetSprite("detail_list_ability_unopen");
                        if (alpha < 0.4f)
                        {
                            sprite.color = new Color(1, 1, 1, alpha);
                        }
                        else
                        {
                            sprite.color = Color.white;
                        }
                    }
                }
                // The free label is hidden whenever the button is invalid, even for an empty slot.
                free_text_.SetActive(false);
            }
        }

        public void setCursor(bool active)
        {
            cursor_.SetActive(active);
        }

        /// <summary>
        /// Holds the seconds since the press, summed from Time.deltaTime.
        /// </summary>
        float down_frame_;

        void Awake()
        {
            // The hold timer stays off until _down enables it.
            enabled = false;
        }

        void Update()
        {
            down_frame_ += Time.deltaTime;
            // At 60 frames per second, deltaTime is about 0.0167, so the hold fires after roughly
            // 30 frames. The timer then stops and resets, so one hold fires only once.
            if (0.5f <= down_frame_)
            {
                enabled = false;
                down_frame_ = 0;
                // On an empty slot a long press only stops the timer.
                if (!is_free_)
                {
                    openBalloon();
                    Singleton<CharacterInfoMain>.instance.playSe("select");
                }
                Debug.Log("LongTap");
            }
        }

        void _pushFree()
        {
            // Each push stops the timer so a tap does not also fire as a long press.
            enabled = false;
            Debug.Log("pushFree");
            Singleton<CharacterInfoMain>.instance.playSe("select");
            Singleton<CharacterInfoMain>.instance.openAbilityWindow(button_id);
        }

        void _pushChange()
        {
            enabled = false;
            Debug.Log("pushChange");
            Singleton<CharacterInfoMain>.instance.playSe("select");
            // Pressing the already selected slot plays the sound but sends no event.
            if (Singleton<CharacterInfoMain>.instance.slot_index != button_id)
            {
                Singleton<CharacterInfoMain>.instance.setSlotIndex(button_id);
                fsm_.SendEvent("Change");
            }
        }

        void _down()
        {
            // The timer restarts from zero on every press.
            enabled = true;
            down_frame_ = 0;
        }
        void _up()
        {
            enabled = false;
        }
    }
}
