/*
 * Lets the player edit BootMain's free server URL on the on-screen keyboard. It starts from the
 * current value, checks every frame whether input is done, then writes the text back and finishes.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using ellania;

namespace ellania.Boot  {
[ActionCategory("Boot")]
public class BootServerInputState : FsmStateAction
{
	private TouchScreenKeyboard keyboard_;			//	Input

	public BootServerInputState() {
	}

    public override void OnEnter()
    {
		keyboard_ = TouchScreenKeyboard.Open(Singleton<BootMain>.instance.free_server_url, TouchScreenKeyboardType.Default);
    }

	public override void OnUpdate() {
		// Polled every frame; while the keyboard is open nothing changes.
		if(keyboard_.done) {
			Singleton<BootMain>.instance.free_server_url = keyboard_.text;
			Finish();
		}
	}
}

}
