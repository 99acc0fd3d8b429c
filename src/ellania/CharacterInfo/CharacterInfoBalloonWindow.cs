/*
 * A balloon window that scales in, shows its message only after the open animation ends, and
 * scales out on Close. on_closed is raised once the close animation finishes. Update drives a
 * four-state machine. Close is ignored unless the window is fully open, so a close during opening,
 * or a second close, has no effect. An optional FadeQuad dims the background while the balloon is
 * up.
 */
using UnityEngine;

namespace ellania.CharacterInfo
{
    public class CharacterInfoBalloonWindow : MonoBehaviour
    {
        enum State
        {
            OPENING,
            OPEN,
            CLOSEING,
            CLOSE
        }

        [SerializeField]
        GameObject window_object_;
        [SerializeField]
        ScaleAnimation scale_animation_;
        [SerializeField]
        BoxText message_text_;

        [SerializeField]
        FadeQuad fade_;

        string message_;
        /// <summary>
        /// In CLOSE, Update does nothing.
        /// </summary>
        State state_ = State.CLOSE;

        public event System.Action on_closed;

        public void Open(string in_message, Transform parent, Vector3 pos)
        {
            _initialize();
            _setWindow(in_message, parent, pos);
            if (fade_ != null)
            {
                fade_.FadeAlphaTo(Constants.kPopupFadeAlpha);
            }
            state_ = State.OPENING;
            scale_animation_.play();
        }
        public void Close()
        {
            _push();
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
            // The old text is cleared so it cannot show while the window grows. The new message is
            // written only in _stepOpening.
            message_text_.text = string.Empty;
            gameObject.SetActive(true);
            window_object_.transform.localScale = Vector3.zero;
        }
        void _setWindow(string in_message, Transform parent, Vector3 pos)
        {
            message_ = in_message;
            // A null parent keeps the current parent. pos is always local to whichever parent the
            // window ends up under.
            if (parent != null)
            {
                window_object_.transform.parent = parent;
            }
            window_object_.transform.localPosition = pos;
            window_object_.transform.localScale = Vector3.one;
        }
        void _stepOpening()
        {
            if (scale_animation_.isEnd())
            {
                message_text_.text = message_;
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
                // The object is deactivated before on_closed runs, so handlers see an inactive
                // window and Update stops.
                gameObject.SetActive(false);
                if (on_closed != null)
                {
                    on_closed();
                }
            }
        }
        void _push()
        {
            // Only an open balloon starts closing. The sound and the fade happen only when a close
            // actually begins.
            if (state_==State.OPEN)
            {
                state_ = State.CLOSEING;
                scale_animation_.reverse();
                if (fade_ != null)
                {
                    fade_.FadeAlphaTo(0);
                }
                Singleton<CharacterInfoMain>.instance.playSe("select");
            }
        }
    }
}
