/*
 * Sets the fade quad to opaque black and turns the launcher panel off, then finishes in the same
 * frame without waiting.
 */
using UnityEngine;

namespace ellania.Present
{
[HutongGames.PlayMaker.ActionCategory ("Present")]
public class PresentConnectionStartState : HutongGames.PlayMaker.FsmStateAction {
	/// <summary>
	/// The color_black.
	/// </summary>
	private Color32 color_black_ = new Color32 (0, 0, 0, 255);

	public override void OnEnter ()
	{
		Singleton<PresentMain>.instance.fade_quad.SetColor(color_black_);
		GameSystem.portal_manager._launcher_ctrl.EnablePanel (false);
		Finish ();
	}
}
}
