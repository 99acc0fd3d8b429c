/*
 * Applies BootMain's stored server path as root and request URL and finishes at once when the path
 * is set. Otherwise it shows BootMain's selection GUI until this state exits.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using ellania;

namespace ellania.Boot  {
[ActionCategory("Boot")]
public class ServerSelectState : FsmStateAction
{
	public ServerSelectState() {
	}

    public override void OnEnter()
    {
		if (Singleton<BootMain>.instance.server_path != string.Empty) {
			ServerComm.SetRootURL(Singleton<BootMain>.instance.server_path);
			ServerComm.SetURL(Singleton<BootMain>.instance.server_path);
			Finish();
		} else {
			Singleton<BootMain>.instance.on_gui_enables = true;
		}
    }

    public override void OnExit()
    {
		Singleton<BootMain>.instance.on_gui_enables = false;
    }
}

}
