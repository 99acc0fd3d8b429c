/*
 * Sets the next sub-state from next_state_. When moving from a state numbered below 6 to one at 6
 * or above, it closes the top tab bar before finishing.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Gasha
{
	[ActionCategory("Gasha")]
	public class SubGashaGoInfoState:FsmStateAction
	{
		public SubStateController.SubState next_state_;
	
		public override void OnEnter()
		{
			Singleton<GashaMain>.instance.substate_controller.next_state = next_state_;


			//Windowのステートではレベルが同じなのでMain-Windowステートの間にブロック挿入処理を噛ませるの

			//トップ → アビリティ/フレンドチケットを見る場合はブロック挿入
			if((int)Singleton<GashaMain>.instance.substate_controller.now_state < 6 && (int)next_state_ >= 6)
			{
				Singleton<GashaMain>.instance.closeTopButton();
			}

			Finish();
		}
	}
}
