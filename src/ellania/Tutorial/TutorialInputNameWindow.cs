/*
 * Name-entry window that starts with a random default name and edits it through a touch keyboard.
 * Opening the keyboard disables the OK button's collider, and only a keyboard result that passes
 * checkSpace re-enables it and replaces the name shown.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ellania.Tutorial
{	
	public class TutorialInputNameWindow : MonoBehaviour
	{
        [SerializeField]
        private AppTouchScreenKeyboard keyboard_;

        [SerializeField]
        private List<string> default_name_list_;

        [SerializeField]
        private TextMesh name_;

        [SerializeField]
        private BoxCollider ok_button_;

        void Start()
        {
            name_.text = getDefaultName();
        }

        public string getName()
        {
            return name_.text;
        }

        public string getDefaultName()
        {
            // Range with int arguments excludes the upper bound, so any index from 0 to Count-1
            // can be picked; an empty list throws.
            int random = UnityEngine.Random.Range(0, default_name_list_.Count);
            return default_name_list_[random];
        }
        private void _pushNameSpace()
        {
            ok_button_.enabled = false;

            AppTouchScreenKeyboardInfo info = new AppTouchScreenKeyboardInfo();

            info.type = TouchScreenKeyboardType.Default;
            info.delegate_result = delegateKeyboardResult;
            // Keyboard input is capped at 10 characters and opens with the name currently shown.
            info.message_max_ = 10;
            info.init_message_ = name_.text;
            info.debug_message_ = getDefaultName();

            keyboard_.stertKeyboard(info);
        }

        private void delegateKeyboardResult(string in_result)
        {
            // A result that fails checkSpace leaves the previous name in place and keeps OK
            // disabled.
            if (keyboard_.checkSpace(in_result) == true)
            {
                name_.text = in_result;
                ok_button_.enabled = true;
            }
        }
	}
}
