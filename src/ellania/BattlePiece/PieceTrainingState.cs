/*
 * Sets up the training screen and finishes at once. Its back and select handlers stay subscribed
 * until the state is exited. Enter subscribes to BattlePieceTop's back and select events and to
 * the Android back key, names the undo page "Training" and initializes the training panel. It then
 * fades in, releases the guard and enables the launcher panel. Exit reverses the subscriptions and
 * the guard.
 */
using UnityEngine;

namespace ellania.BattlePiece
{
	[HutongGames.PlayMaker.ActionCategory("Party")]
	public class PieceTrainingState : HutongGames.PlayMaker.FsmStateAction 
	{
		public override void OnEnter()
		{
			BattlePieceTop battle_piece_top = Singleton<BattlePieceMain>.instance.battle_piece_top;
			battle_piece_top.event_lisnener.back += _back;
			battle_piece_top.event_lisnener.select += _select;
			Singleton<BattlePieceMain>.instance.android_back_key.back += _back;

			battle_piece_top.undo_manager.setPageName( "Training" );
			battle_piece_top.piece_training.initialize();

			Singleton<BattlePieceMain>.instance.fade_quad.Fadein();
			Singleton<BattlePieceMain>.instance.guard_collider.SetActive( false );

			GameSystem.portal_manager._launcher_ctrl.EnablePanel( true );

			Finish();
		}

		public override void OnExit()
		{
			// Cleanup is skipped when BattlePieceMain or the launcher controller no longer exists.
			if( Singleton<BattlePieceMain>.instance != null )
			{
				BattlePieceTop battle_piece_top = Singleton<BattlePieceMain>.instance.battle_piece_top;
				battle_piece_top.event_lisnener.back -= _back;
				battle_piece_top.event_lisnener.select -= _select;
				Singleton<BattlePieceMain>.instance.android_back_key.back -= _back;
				Singleton<BattlePieceMain>.instance.guard_collider.SetActive( true );
			}

			if( GameSystem.portal_manager._launcher_ctrl != null )
			{
				GameSystem.portal_manager._launcher_ctrl.EnablePanel( false );
			}
		}

		private void _back()
		{
			if( !GameSystem.instance.fade.is_fadeing )
			{
				Singleton<BattlePieceMain>.instance.playSe( "cancel" );
				// The event name is built from the undo page. Example: if getUndoPageName returns
				// "List", the FSM receives "BackList".
				Fsm.Event( "Back" + Singleton<BattlePieceMain>.instance.battle_piece_top.undo_manager.getUndoPageName() );
			}
		}

		private void _select()
		{
			if( !GameSystem.instance.fade.is_fadeing )
			{
				Singleton<BattlePieceMain>.instance.playSe( "dicide" );
				// Fires "Decide" with the decide sound, but never during a fade.
				Fsm.Event( "Decide" );
			}
		}
	}
}  // namespace ellania.BattlePiece
