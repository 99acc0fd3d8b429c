/*
 * Walks the PvP screen tutorial through fourteen fixed steps, numbered 0 to 13. Each step opens a
 * message window at (0, -470), sometimes moves the accent frame, and binds _pushButton to the
 * hitmask item. A tap unbinds the handler, increments step_ and runs the next step through
 * _setStep, so steps run strictly in order. Step 9 calls Download(10) on the tutorial image, which
 * steps 10 to 12 leave in place until final passes it to Desponce; step 13 only sets end_.
 */
using UnityEngine;

namespace ellania.Tutorial
{
	public class TutorialPvp : TutorialEvent
	{
		/**
			* @brief 	コンストラクタ
			*/
		public TutorialPvp(int in_param) : base(in_param)
		{
		}
		//!@brief 初期化
		public override void init ()
		{
			setHitmaskEnable(true, false);
			hitmask_button_ = getHitmaskUIItem();
			end_ = false;
			step_ = 0;
			_setStep(step_);
		}

		//!@brief 終了判定
		public override bool end_trigger ()
		{
			return end_;
		}

		//!@brief 終了
		public override void final()
		{
			setHitmaskEnable(false, true);
			closeWindow();
			clearAccentFrame();
			tutorial_image_.Desponce();
		}

		/**
		 * @brief	チュートリアルの進行
		 */
		void _setStep(int in_step)
		{
			// チュートリアル説明ウィンドウ閉じる
			closeWindow();

			// Steps that skip clearAccentFrame keep the earlier frame: stepBattleButton2 keeps
			// stepBattleButton's and stepSpirit2 keeps stepSpirit's. An index outside 0 to 13 does
			// nothing.
			switch(in_step)
			{
			case 0:
				stepStart();
				break;
			case 1:
				stepStart2();
				break;
			case 2:
				stepMedal();
				break;
			case 3:
				stepMedalExchange();
				break;
			case 4:
				stepRank();
				break;
			case 5:
				stepBattleButton();
				break;
			case 6:
				stepBattleButton2();
				break;
			case 7:
				stepSpirit();
				break;
			case 8:
				stepSpirit2();
				break;
			case 9:
				stepFinal();
				break;
			case 10:
				stepFinal2();
				break;
			case 11:
				stepFinal3();
				break;
			case 12:
				stepFinal4();
				break;
			case 13:
				stepEnd();
				break;
			}
		}

		void stepStart()
		{
			openWindow(0.0f, -470.0f, "PvPStart", true);
			hitmask_button_.OnClick += _pushButton;
		}
		void stepStart2()
		{
			openWindow(0.0f, -470.0f, "PvPStart2", false);
			hitmask_button_.OnClick += _pushButton;
		}

		void stepMedal()
		{
			openWindow(0.0f, -470.0f, "PvPMedal", true);
			clearAccentFrame();
			addAccentFrame(0.0f, 425.0f, 250.0f, 60.0f, 1.0f);
			hitmask_button_.OnClick += _pushButton;
		}

		void stepMedalExchange()
		{
			openWindow(0.0f, -470.0f, "PvPMedalExchange", true);
			clearAccentFrame();
			addAccentFrame(165.0f, 105.0f, 330.0f, 110.0f, 1.0f);
			hitmask_button_.OnClick += _pushButton;
		}

		void stepRank()
		{
			openWindow(0.0f, -470.0f, "PvPRank", true);
			clearAccentFrame();
			addAccentFrame(165.0f, 340.0f, 200.0f, 100.0f, 1.0f);
			hitmask_button_.OnClick += _pushButton;
		}

		void stepBattleButton()
		{
			openWindow(0.0f, -470.0f, "PvPBattleButton", true);
			clearAccentFrame();
			addAccentFrame(0.0f, -210.0f, 490.0f, 130.0f, 1.0f);
			hitmask_button_.OnClick += _pushButton;
		}
		void stepBattleButton2()
		{
			openWindow(0.0f, -470.0f, "PvPBattleButton2", true);
			hitmask_button_.OnClick += _pushButton;
		}
		void stepSpirit()
		{
			openWindow(0.0f, -470.0f, "PvPSpirit", true);
			clearAccentFrame();
			addAccentFrame(-235.0f, 450.0f, 190.0f, 60.0f, 1.0f);
			hitmask_button_.OnClick += _pushButton;
		}
		void stepSpirit2()
		{
			openWindow(0.0f, -470.0f, "PvPSpirit2", true);
			hitmask_button_.OnClick += _pushButton;
		}
		void stepFinal()
		{
			openWindow(0.0f, -470.0f, "PvPFinal", true);
			clearAccentFrame();
			// tutorial_image_ is set only here; final can use it because end_ is set only in
			// stepEnd, which comes after this step.
			tutorial_image_ = TutorialController.getImageObject().GetComponent<TutorialImage>();
			tutorial_image_.Download(10);
			tutorial_image_.transform.localPosition = new Vector3(0.0f, 0.0f, -1.0f);
			hitmask_button_.OnClick += _pushButton;
		}
		void stepFinal2()
		{
			openWindow(0.0f, -470.0f, "PvPFinal2", true);
			hitmask_button_.OnClick += _pushButton;
		}
		void stepFinal3()
		{
			openWindow(0.0f, -470.0f, "PvPFinal3", true);
			hitmask_button_.OnClick += _pushButton;
		}
		void stepFinal4()
		{
			openWindow(0.0f, -470.0f, "PvPFinal4", true);
			hitmask_button_.OnClick += _pushButton;
		}
		void stepEnd()
		{
			// No handler is bound here, so later taps do nothing.
			end_ = true;
		}

		private void _pushButton()
		{
			// The next step binds the same hitmask item again; without this unbinding, one tap
			// would run several steps.
			hitmask_button_.OnClick -= _pushButton;
			step_ ++;
			_setStep(step_);
		}

		// 変数
		private int								step_;
		private bool							end_;
		private tk2dUIItem						hitmask_button_;
		private TutorialImage					tutorial_image_;
	}
}
