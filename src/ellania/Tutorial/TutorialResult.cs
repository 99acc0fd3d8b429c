/*
 * Shows one rank-up explanation window on the battle result screen and advances when the hitmask
 * item is tapped; step 1 only sets end_. The result screen's Android back key is disabled in init
 * and enabled again in final, covering the tutorial's whole span.
 */
using ellania.Battle;

namespace ellania.Tutorial
{
	/**
	 * @class TutorialResult
	 * @brief リザルトチュートリアル
	 */
	public class TutorialResult : TutorialEvent
	{
		/**
			* @brief 	コンストラクタ
			*/
		public TutorialResult(int in_param) : base(in_param)
		{

		}

		//!@brief 初期化
		public override void init ()
		{
			base.init ();
			setHitmaskEnable(true, false);
			BattleScene.instance.battle_result.android_back_key.enabled =false;
			_setStep();
		}

		//!@brief 終了判定
		public override bool end_trigger ()
		{
			return end_;
		}

		//!@brief 終了
		public override void final()
		{
			closeWindow();
			setHitmaskEnable(false, false);
			BattleScene.instance.battle_result.android_back_key.enabled =true;
		}

		// ボタンを押したときの処理。
		private void _pushTarget()
		{
			playPageturnSE();
			// Unbinding before advancing keeps a later tap from running _setStep again.
			ui_item_.OnClick -= _pushTarget;
			step_ ++;
			_setStep();
		}

		/**
		 * @brief	チュートリアルを進行させる
		 */
		private void _setStep()
		{
			// Step 0 is the only explanation step and step 1 only sets end_, so a single tap
			// finishes the event.
			switch(step_)
			{
			case 0:	//ランクアップしたか
				_stepDescriptionRankUp1();
				break;
			case 1:	//終了
				_stepEnd();
				break;
			}
		}

		//!@brief ランクアップしていない説明
		private void _stepDescriptionRankUp1()
		{
			ui_item_ = TutorialController.getHitMaskObject().GetComponent<tk2dUIItem>();
			ui_item_.OnClick += _pushTarget;
			openWindow(0.0f, 0.0f, "ResultRankUp1", false);
		}
		//!@brief ランクアップした説明
		private void _stepDescriptionRankUp2()
		{
			ui_item_ = TutorialController.getHitMaskObject().GetComponent<tk2dUIItem>();
			ui_item_.OnClick += _pushTarget;
			openWindow(0.0f, 0.0f, "ResultRankUp2", true);
		}

		//!@brief リザルトチュートリアルの終了
		private void _stepEnd()
		{
			end_ = true;
		}

		private int step_;
		private bool end_;
		private tk2dUIItem ui_item_;
	}
}
