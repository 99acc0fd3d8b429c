/*
 * A popup listing a character's quests with drama buttons and a close area. It scales in and out
 * through a state machine like the balloon window. All colliders stay off during both animations
 * and are turned on only once the open animation ends, so taps cannot land mid-animation. Open
 * fills each text from the current card's chara_quest_list by index. _pushClose plays a cancel
 * sound, sends "Back" to the main FSM, then closes.
 */
using UnityEngine;

namespace ellania.CharacterInfo
{
    public class CharacterInfoDramaPopupWindow : MonoBehaviour
    {
        enum State
        {
            OPENING,
            OPEN,
            CLOSEING,
            CLOSE
        }

        [SerializeField] ScaleAnimation scale_animation_;
        [SerializeField] TextMesh[] text_;
        [SerializeField] CharacterInfoDramaButton[] drama_button_;
        [SerializeField] BoxCollider2D close_collider_;
        [SerializeField] FadeQuad fade_;

        State state_ = State.CLOSE;

        public void Open()
        {
            _initialize();

            // The loop count comes from text_, so chara_quest_list needs at least as many entries
            // as there are text meshes.
            for (int i = 0; i < text_.Length; i++)
            {
                text_[i].text = Singleton<CharacterInfoMain>.instance.card_data.chara_quest_list[i].quest_name;
            }

            if (fade_ != null)
            {
                fade_.FadeAlphaTo(Constants.kPopupFadeAlpha);
            }
            setEnableCollider(false);
            state_ = State.OPENING;
            scale_animation_.play();
        }
        /// <summary>
        /// Unlike the balloon, Close does not check the current state and can run from any state.
        /// </summary>
        public void Close()
        {
            setEnableCollider(false);
            state_ = State.CLOSEING;
            scale_animation_.reverse();
            if (fade_ != null)
            {
                fade_.FadeAlphaTo(0);
            }
        }

        void Update()
        {
            switch (state_)
            {
                case State.OPENING:
                    _stepOpening();
                    break;
                case State.OPEN:
                    _stepOpen();
                    break;
                case State.CLOSEING:
                    _stepCloseing();
                    break;
            }
        }
        void _initialize()
        {
            state_ = State.CLOSE;
            gameObject.SetActive(true);
        }
        void _stepOpening()
        {
            if (scale_animation_.isEnd())
            {
                setEnableCollider(true);
                state_ = State.OPEN;
            }
        }
        void _stepOpen()
        {
        }

        void _stepCloseing()
        {
            if (scale_animation_.isEnd())
            {
                state_ = State.CLOSE;
                // No close event is raised; callers only see the object become inactive.
                gameObject.SetActive(false);
            }
        }
        void _pushClose()
        {
            Singleton<CharacterInfoMain>.instance.playSe("cancel");
            Singleton<CharacterInfoMain>.instance.main_fsm.SendEvent("Back");
            Close();
        }

        void setEnableCollider(bool enable)
        {
            // This goes through each button's own collider switch, so a button disabled with
            // setEnable stays off when the popup opens.
            for (int i = 0; i < drama_button_.Length; i++)
            {
                drama_button_[i].setEnableCollider(enable);
            }
            close_collider_.enabled = enable;
        }
    }
}
