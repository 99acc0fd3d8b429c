/*
 * Shows the production object and starts its experience animation from training_before_data to
 * training_after_data, which PieceTrainingConnectState fills in. When the pushOk event fires, it
 * refreshes the training panel and the bar to the new level and fires "Skip". Exit unsubscribes
 * and hides the production object again.
 */
using UnityEngine;

namespace ellania.BattlePiece
{
	[HutongGames.PlayMaker.ActionCategory("Party")]
	public class PieceProductionState : HutongGames.PlayMaker.FsmStateAction 
	{
		public override void OnEnter()
		{
			BattlePieceTop piece_top = Singleton<BattlePieceMain>.instance.battle_piece_top;
			piece_top.event_lisnener.pushOk += _endAction;
			piece_top.piece_production.gameObject.SetActive( true );
			piece_top.piece_production.startExperience( piece_top.training_before_data, piece_top.training_after_data );
		}
		
		public override void OnExit()
		{
			BattlePieceTop piece_top = Singleton<BattlePieceMain>.instance.battle_piece_top;
			piece_top.event_lisnener.pushOk -= _endAction;
			piece_top.piece_production.gameObject.SetActive( false );
		}
		
		private void _endAction()
		{
			BattlePieceTop piece_top = Singleton<BattlePieceMain>.instance.battle_piece_top;
			// The training panel is updated only at this point, so it shows the old values while
			// the animation plays.
			Singleton<BattlePieceMain>.instance.battle_piece_top.piece_training.updateExp();
			Singleton<BattlePieceMain>.instance.battle_piece_top.piece_training.setTextDescription( piece_top.training_after_data.level );
			Singleton<BattlePieceMain>.instance.battle_piece_top.piece_training.setTextLevel( piece_top.training_after_data.level );
			// Sets the production bar to its new experience value before the state moves on.
			piece_top.piece_production.setBarExp();
			Fsm.Event( "Skip" );
		}
	}

}  // namespace ellania.BattlePiece
