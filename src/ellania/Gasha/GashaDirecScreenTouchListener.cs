/*
 * On a screen touch, sends the configured message to main_object_ when it is set, then fires the
 * configured FSM event, "Back" by default.
 */
using UnityEngine;

namespace ellania.Gasha
{
    public class GashaDirecScreenTouchListener : MonoBehaviour {
        [SerializeField]
        private PlayMakerFSM    fsm_;
        [SerializeField]
        private GameObject      main_object_;
        [SerializeField]
        private string          next_event_ = "Back";
        [SerializeField]
        private string          message_    = "_touch_screen";
        
        private void _touch_screen() {
            if (main_object_ != null) {
                main_object_.SendMessage(message_);
            }
            fsm_.SendEvent(next_event_);
        }
    }
}
