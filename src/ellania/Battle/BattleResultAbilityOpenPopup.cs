/*
 * Drives a popup that scales in, waits for the Android back key, then scales out. open, close,
 * reset and isEnd pass straight through to the in_anime_ scale animation, and message sets the
 * body text. playCoroutine runs the whole sequence: it sets is_play and waits for the opening
 * animation. It then subscribes _push to the battle result's back-key event and waits until that
 * event fires. One frame later it unsubscribes, plays the animation in reverse, and clears is_play
 * when the reverse ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ellania.Battle
{
    public class BattleResultAbilityOpenPopup : MonoBehaviour
    {
        [SerializeField]
        private ScaleAnimation in_anime_;
        public ScaleAnimation in_anime { get { return in_anime_; } }

        [SerializeField]
        private TextMesh text_title_;
        public TextMesh text_title { get { return text_title_; } }

        [SerializeField]
        private TextMesh text_message_;
        public TextMesh text_message { get { return text_message_; } }

        private bool is_play_;
        public bool is_play { get { return is_play_; } }

        /// <summary>
        /// Set true by _push, which ends the back-key wait in playCoroutine.
        /// </summary>
        private bool is_push_;

        public void open()
        {
            in_anime_.play();
        }

        public void close()
        {
            in_anime_.reverse();
        }

        public void reset()
        {
            in_anime_.reset();
        }

        public bool isEnd()
        {
            return in_anime_.isEnd();
        }

        public string message { set { text_message_.text = value; } }

        private IEnumerator playCoroutine()
        {
            is_play_ = true;

            // On an inactive object the animation is not started, and the wait below ends at once
            // because is_end stays true.
            if (this.gameObject.activeSelf)
                in_anime_.play();

            while (true)
            {
                bool is_end = true;

                if (this.gameObject.activeSelf)
                {
                    if (!in_anime_.isEnd())
                    {
                        is_end = false;
                    }
                }

                if (is_end)
                {
                    break;
                }

                yield return null;
            }

            // _push is added only after the opening animation has ended, so a back press during
            // the opening is not counted.
            BattleScene.instance.battle_result.android_back_key.back += _push;

            while (true)
            {
                if (is_push_)
                {
                    break;
                }

                yield return null;
            }

            //一フレ待つ
            yield return null;

            // Removing the handler here stops later back presses from calling _push after the
            // popup starts closing.
            BattleScene.instance.battle_result.android_back_key.back -= _push;

            if (this.gameObject.activeSelf)
                in_anime_.reverse();

            while (true)
            {
                bool is_end = true;
                if (this.gameObject.activeSelf)
                {
                    if (!in_anime_.isEnd())
                    {
                        is_end = false;
                    }
                }

                if (is_end)
                {
                    break;
                }

                yield return null;
            }

            // is_play turns false only after the closing animation ends, or at once when the
            // object is inactive.
            is_play_ = false;

            yield return null;
        }

        void _push()
        {
            BattleScene.instance.PlaySe("select");
            is_push_ = true;
        }
    }
}
