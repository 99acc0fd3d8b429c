/*
 * Shows the production result. It activates the status panel, fills it through setResultData and
 * scales it in with a spring ease over 0.7 seconds. The state finishes when
 * AwakeningProductionMain.StatusTapWait is called.
 */
using UnityEngine;

namespace ellania.AwakeningProduction
{
	[HutongGames.PlayMaker.ActionCategory("Party/AwakeningProduction")]
	public class AwakeningProductionStatusState : HutongGames.PlayMaker.FsmStateAction
	{
		private AwakeningProductionMain awakening_production_main_;
		private GameObject status_;
		
		public override void OnEnter()
		{
			awakening_production_main_ = Singleton<AwakeningProductionMain>.instance;
			status_ = awakening_production_main_.status.gameObject;
			status_.SetActive(true);
			awakening_production_main_.setResultData();
			iTween.ScaleTo(status_, iTween.Hash("x", 1,
			                                    "y", 1,
			                                    "z", 1,
			                                    "time", 0.7f,
			                                    "easetype", iTween.EaseType.spring));
			awakening_production_main_.status_tap_wait += StatusTapWait;
		}
		
		public override void OnExit()
		{
			iTween.Stop(status_);
			status_.transform.localScale = new Vector3(1,1,1);
			awakening_production_main_.status_tap_wait -= StatusTapWait;
			// Every exit from this state, not only a tap, stops the tween, resets the scale,
			// unsubscribes and switches back to the Awakening scene.
			GameSystem.scene_manager.setScene("Awakening", null);
		}
		
		private void StatusTapWait()
		{
			base.Finish();
		}
	}
}
