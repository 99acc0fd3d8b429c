/*
 * A PlayMaker state that ends the battle result through BattleResult.End, stops any playing voice,
 * and finishes so the FSM can leave it.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using ellania.Battle;

namespace ellania.Battle.Result.State
{
		[ActionCategory("BattleResult")]
		public class BattleResultEnd : FsmStateAction
		{
				#region - variable - 

				private BattleResult battle_result_ = null;

				#endregion

				#region - override -

				public override void OnEnter()
				{
						battle_result_ = BattleScene.instance.battle_result;
						battle_result_.End();
						
						// ボイスを止める
						GameSystem.instance.audio_system.StopVoice();

						Finish();
				}

				#endregion
		}
}
