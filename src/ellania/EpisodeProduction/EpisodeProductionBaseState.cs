/*
 * Base PlayMaker state for episode production: on entering, it finds the
 * EpisodeProductionController on the parent of the FSM's owner and keeps it for subclasses.
 */
using HutongGames.PlayMaker;

namespace ellania.EpisodeProduction
{
	/// <summary>
	/// エピソード演出用ステートの基礎クラス
	/// </summary>
	[ActionCategory("EpisodeProduction")]
	public class EpisodeProductionBaseState : FsmStateAction 
	{	
		public override void OnEnter()
		{
			episode_production_controller 
				= ((EpisodeProductionController)base.Owner.transform.parent.GetComponent(typeof(EpisodeProductionController)));	
		}
	
		/// <summary>
		/// エピソード演出コントローラ
		/// </summary>
		protected EpisodeProductionController episode_production_controller;
	}
}
