/*
 * Fades the present quad's alpha to zero over the system fade time, and finishes only after that
 * fade has ended.
 */
using UnityEngine;

namespace ellania.Present
{
[HutongGames.PlayMaker.ActionCategory ("Present")]
public class PresentConnectionEndState : HutongGames.PlayMaker.FsmStateAction {
	public override void OnEnter ()
	{
		Singleton<PresentMain>.instance.fade_quad.FadeAlphaTo(0f,GameSystem.instance.fade.fade_time);
	}

	public override void OnUpdate()
	{
		// This returns every frame while the quad is fading, so the title and back button are set
		// to point 1 only once, after the fade.
		if (Singleton<PresentMain>.instance.fade_quad.is_fadeing) {
			return;
		}

		Singleton<PresentMain>.instance.scene_title.setPoint (1);
		Singleton<PresentMain>.instance.back_button.setPoint (1);

		Finish();
	}
}
}
