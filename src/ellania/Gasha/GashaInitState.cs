/*
 * Runs first in the gasha scene's main flow and finishes at once. During the Launcher_Setting
 * tutorial step it requests a switch to Home. It then reads any GashaData passed as the scene
 * parameter, restores the saved scroll position of the matching list, and sets that data's
 * sub-state as the next state.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using ellania.Tutorial;

namespace ellania.Gasha
{
	[ActionCategory("Gasha")]
	public class GashaInitState:FsmStateAction
	{
		public override void OnEnter()
		{
			// The scene change is only requested here: there is no return, so the rest of OnEnter
			// still runs.
			if(TutorialController.sequential_id == TutorialSequence.Launcher_Setting)
			{
				//ガシャを開いた時点で、同意画面は終了しているという前提で、強制遷移を呼ぶ
				GameSystem.scene_manager.setScene("Home",null);
			}

			GashaData data = GameSystem.scene_manager.getParameter() as GashaData;
			if(data != null)
			{
				//戻ってきたときのリストポジションをセット
				GashaAreaList.ListType type = GashaAreaList.ListType.Top;
				// Any sub-state other than the three listed keeps Top, so its scroll position is
				// stored in the Top slot.
				switch(data.sub_state_)
				{
					case SubStateController.SubState.Ability:
						type = GashaAreaList.ListType.Ability;
						break;
					case SubStateController.SubState.FriendTicket:
						type = GashaAreaList.ListType.FriendTicket;
						break;
					case SubStateController.SubState.RingGasha:
						type = GashaAreaList.ListType.RingGasha;
						break;
				}
				Singleton<GashaMain>.instance.gasha_list.save_position[(int)type] = data.scroll_position_;
				//戻り先をセット
				Singleton<GashaMain>.instance.substate_controller.next_state = data.sub_state_;
			}
			
			Finish();
		}
	}
}
