/*
 * On enter, calls setScene on BattlePieceMain and never calls Finish.
 */
using UnityEngine;

namespace ellania.BattlePiece
{
	[HutongGames.PlayMaker.ActionCategory("Party")]
	public class PieceMainEndState : HutongGames.PlayMaker.FsmStateAction 
	{
		public override void OnEnter()
		{
			Singleton<BattlePieceMain>.instance.setScene();
		}
	}

}  // namespace ellania.BattlePiece
