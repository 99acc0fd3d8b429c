/*
 * A PlayMaker state that finishes as soon as it is entered.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using ellania.Battle;

namespace ellania.Battle.Result.State
{
		[ActionCategory("BattleResult")]
		public class BattleResultRank : FsmStateAction
		{
				public override void OnEnter()
				{
						Finish();
				}
		}
}
