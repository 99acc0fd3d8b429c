/*
 * When user_data.battlepiece_open is zero or less, greys out and disables the battle piece button,
 * then finishes.
 */
using UnityEngine;

namespace ellania.Branch
{
	[HutongGames.PlayMaker.ActionCategory("Branch")]
	public class BranchInitState : HutongGames.PlayMaker.FsmStateAction 
	{
		public override void OnEnter()
		{
			UserData user_data = GameSystem.instance.game_data.user_data;
			if( user_data.battlepiece_open <= 0 )
			{
				Singleton<BranchMain>.instance.noOpenBattlePieceButton();
			}

			Finish();
		}
	}

}  // namespace ellania.Branch
