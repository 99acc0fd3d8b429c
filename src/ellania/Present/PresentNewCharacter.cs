using UnityEngine;
using ellania.Present;

namespace ellania.Present
{
/// <summary>
/// Starts the reveal and waits each frame until the control reports it has finished.
/// </summary>
[HutongGames.PlayMaker.ActionCategory ("Present")]
public class PresentNewCharacter : HutongGames.PlayMaker.FsmStateAction {
	public override void OnEnter ()
	{
		Singleton<PresentMain>.instance.present_new_character_control.startEnableEvent ();
	}

	public override void OnUpdate (){
		// If the card list is empty the control never sets its finish flag, and this state waits.
		if (_isFinish ()) {
			Finish ();
		}
	}

	/// <summary>
	/// Determines whether this instance is finish.
	/// </summary>
	/// <returns><c>true</c> if this instance is finish; otherwise, <c>false</c>.</returns>
	private bool _isFinish(){
		if (Singleton<PresentMain>.instance.present_new_character_control.isFinish ()) {
			return true;
		}

		return false;
	}
}
}
