/*
 * Bottom launcher bar: each serialized ButtonData ties a LauncherType and a target scene name to a
 * LauncherButton. Start disables the button whose type equals current_type_ and enables the rest,
 * then gives each button its scene name and this launcher as its owner. A push comes back through
 * pushLauncherButton and goes out to push_event subscribers with that scene name.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ellania.Portal
{
    public class Launcher : MonoBehaviour
    {
        public enum LauncherType {
            Map,
            Party,
            Gasha,
            Shop,
            Friend,
            None
        }

        [System.Serializable]
        private class ButtonData {
            public LauncherType type;
            public LauncherButton button;
            public string next_scene_name = string.Empty;
        }
        [SerializeField] private List<ButtonData> button_list_;
        /// <summary>
        /// Type of the screen being shown; its button is the one left disabled. None matches no
        /// button unless some ButtonData uses it.
        /// </summary>
        [SerializeField] private LauncherType current_type_;

        public event PushEventHandler push_event {
            add {
                push_event_ += value;
            }
            remove {
                push_event_ -= value;
            }
        }
        private event PushEventHandler push_event_;
        
        //=========================================================================
        // アクセス関数.
        //=========================================================================
        public void setButtonEnables(bool in_enables) {
            // Only toggles each button's collider; the enabled state set by _setCurrentType is
            // left unchanged.
            foreach (ButtonData button in button_list_) {
                button.button.button_collider.enabled = in_enables;
            }
        }

        /// <summary>
        /// Needs at least one push_event subscriber: with none, the delegate is null and the call
        /// throws.
        /// </summary>
        public void pushLauncherButton(string in_scene_name) {
            push_event_(in_scene_name);
        }
    
        //=========================================================================
        // モノビヘイビア関数.
        //=========================================================================
        private void Start() {
            _setCurrentType(current_type_);

            foreach (ButtonData button in button_list_) {
                button.button.next_scene_name = button.next_scene_name;
                button.button.owner = this;
            }
        }

        private void _setCurrentType(LauncherType in_type) {
            current_type_ = in_type;

            foreach (ButtonData button in button_list_) {
                if (button.type == current_type_) {
                    button.button.setButtonEnable(false);
                } else {
                    button.button.setButtonEnable(true);
                }
            }   
        }
    }
}
