/*
 * Runs the boss battle tutorial as a PlayMaker state. Entry creates the tutorial object, starts a
 * TutorialBossBattle and hides the launcher panel. Each frame advances the tutorial until
 * end_trigger reports true, then finishes. Exit finalizes the tutorial and tears down its object,
 * so it relies on OnEnter having created tutorial_boss_.
 */
using HutongGames.PlayMaker;
using UnityEngine;
using ellania.Tutorial;

namespace ellania.Boss
{
	////////////////////////////////
	/// @brief ボスチュートリアルAction
	////////////////////////////////
	[ActionCategory("Boss")]
	public class BossSystemTutorial : FsmStateAction
	{
		private TutorialBossBattle	tutorial_boss_;

		public override void OnEnter()
		{
			// オブジェクト生成
			TutorialController.createTutorialObject(TutorialSequence.End, null);

			tutorial_boss_ = new TutorialBossBattle(0);
			tutorial_boss_.init();
			GameSystem.portal_manager._launcher_ctrl.EnablePanel(false);
		}

		public override void OnExit()
		{
			tutorial_boss_.final();
			tutorial_boss_ = null;

			TutorialController.finish();

			TutorialController.destroyTutorialObject();

		}
		
		public override void OnUpdate()
		{
			if (IsEnd())
			{
				Finish();
			}
			else
			{
				tutorial_boss_.update();
			}
		}

		private bool IsEnd()
		{
			return tutorial_boss_.end_trigger();
		} 
	}
} // namespace
