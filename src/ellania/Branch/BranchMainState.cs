/*
 * Keeps input guarded until the branch buttons have stopped moving. After the first button's
 * animation ends, it waits a few more updates before releasing the guard. Outside the tutorial it
 * also handles the Android back key and enables the launcher panel.
 */
using UnityEngine;

namespace ellania.Branch
{
	[HutongGames.PlayMaker.ActionCategory("Branch")]
	public class BranchMainState : HutongGames.PlayMaker.FsmStateAction 
	{
		/// <summary>
		/// Set once the guard is released, so later updates do nothing.
		/// </summary>
		private bool move_stop = false;
		private int start_count = 0;

		private BranchMain branch_main_;

		public override void OnEnter()
		{
			branch_main_ = Singleton<BranchMain>.instance;
			branch_main_.guard_collider.SetActive( true );
			
			if( !Tutorial.TutorialController.isTutorial( Tutorial.TutorialController.sequential_id ) )
			{
				branch_main_.android_back_key.back += _back;
				GameSystem.portal_manager._launcher_ctrl.EnablePanel( true );
			}
		}
		
		public override void OnExit()
		{
			if( !Tutorial.TutorialController.isTutorial( Tutorial.TutorialController.sequential_id ) )
			{
				branch_main_.android_back_key.back -= _back;
			}
		}
		
		public override void OnUpdate()
		{
			if( !move_stop && branch_main_.IsButtonStop() )
			{
				// Trace: start_count goes 0→5 over the first five stopped frames, and the guard is
				// released on the sixth.
				if( start_count >= 5 )
				{
					move_stop = true;
					branch_main_.guard_collider.SetActive( false );
				}
				else
				{
					start_count++;
				}
			}
		}

		/// <summary>
		/// Back disables the launcher, guards input and sends "Back" to the branch FSM.
		/// </summary>
		private void _back()
		{
			GameSystem.portal_manager._launcher_ctrl.EnablePanel( false );

			branch_main_.guard_collider.SetActive( true );
			branch_main_.playSe( "cancel" );
			branch_main_.main_fsm.SendEvent( "Back" );
		}
	}

}  // namespace ellania.Branch
