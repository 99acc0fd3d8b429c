/*
 * During the tutorial, runs the SceneStart timing check on entry; it finishes in every case.
 * endTutorial also calls Finish for other callers.
 */
using UnityEngine;

namespace ellania.Branch
{
	[HutongGames.PlayMaker.ActionCategory("Branch")]
	public class BranchTutorialState : HutongGames.PlayMaker.FsmStateAction 
	{
		public override void OnEnter()
		{
			if( Tutorial.TutorialController.isTutorial( Tutorial.TutorialController.sequential_id ) )
			{
				Tutorial.TutorialController.checkTiming( Tutorial.TutorialTiming.SceneStart );
			}

			Finish();
		}
		
		public override void OnUpdate()
		{
		}

		public void endTutorial()
		{
			Finish();
		}
	}

}  // namespace ellania.Branch
