/*
 * Main waiting state. On entry it checks tutorial timing. On each update it waits until the
 * current sub-FSM has finished and a next sub-state has been chosen.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using ellania.Tutorial;

namespace ellania.Gasha
{
	[ActionCategory("Gasha")]
	public class GashaMainState:FsmStateAction
	{
		public override void OnEnter()
		{
			//メイン開始
			if(TutorialController.isTutorial(TutorialController.sequential_id) != false)
			{
				TutorialController.checkTiming(TutorialTiming.SceneStart);
			}
		}
		
		public override void OnUpdate()
		{
			//サブステートを見るしかないでしょ
			if(Singleton<GashaMain>.instance.substate_controller.current_fsm.Fsm.Finished == false)
			{
				return;
			}
			
			//状態遷移
			SubStateController.SubState next_state = Singleton<GashaMain>.instance.substate_controller.next_state;
			// The enum's default value counts as no choice made yet, so the state keeps waiting.
			if(next_state == default(SubStateController.SubState))
			{
				return;
			}
			// Exit ends this state; any other next state sends Change to the main FSM.
			if(next_state == SubStateController.SubState.Exit)
			{
				Finish();
			}else{
				//メインの入力ブロックに遷移
				Singleton<GashaMain>.instance.main_fsm.SendEvent("Change");
			}
		}
		
		public override void OnExit()
		{
			//メイン終了
		}
	}
}
