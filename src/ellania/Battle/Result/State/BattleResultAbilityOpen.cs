/*
 * A PlayMaker state that moves on at once by firing Next.
 */
using UnityEngine;
using HutongGames.PlayMaker;
namespace ellania.Battle.Result.State
{
		[ActionCategory("BattleResult")]
		public class BattleResultAbilityOpen : FsmStateAction
		{
				public override void OnEnter()
				{
						Fsm.Event("Next");
				}
		}
}
