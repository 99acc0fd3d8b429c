/*
 * Scene main for the name-entry step: pressing OK plays a sound, copies the window's current name
 * into input_name and sends the FSM an "OK" event.
 */
using UnityEngine;
using ellania;

namespace ellania.Tutorial
{	
	public class TutorialInputNameMain : SceneMain<TutorialInputNameMain>
	{
        [SerializeField]
        private PlayMakerFSM fsm_;

        [SerializeField]
        private TutorialInputNameWindow input_window_;

        public string input_name
        {
            get;
            set;
        }

        private void _pushOK()
        {
            playSe("dicide");
            // Stored before the event is sent, so input_name already holds the new name when the
            // FSM handles "OK".
            input_name = input_window_.getName();

            fsm_.SendEvent("OK");
        }
	}
}
