/*
 * A PlayMaker state that initialises the scene's BattleResult on entry and finishes at once, so
 * the next state runs after Init.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Battle.Result.State
{
		[ActionCategory("BattleResult")]
		public class BattleResultInit : FsmStateAction
		{
				#region - private - 

				private BattleResult battle_result_ = null;

				#endregion

				#region - public -

				public override void OnEnter()
				{
						battle_result_ = BattleScene.instance.battle_result;
						battle_result_.Init();
						Finish();
				}
				#endregion
		}
}
