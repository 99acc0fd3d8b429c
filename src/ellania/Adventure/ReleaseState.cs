/*
 * Disposes the background field assigned to this PlayMaker action as soon as its state is entered.
 */
using UnityEngine;
using HutongGames.PlayMaker;

  
namespace ellania.Adventure
{
	[ActionCategory("Adventure")]
	
	// アドベンチャー終了時のリソースへの依存している処理をここで殺す
	public class ReleaseState : FsmStateAction
	{	
		public AdventureBackGroundField back_ground_field_ = null;

		public override void OnEnter()
		{
			back_ground_field_.Dispose();
		}
	}
}
