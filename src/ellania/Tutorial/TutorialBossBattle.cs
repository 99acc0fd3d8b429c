/*
 * Explains the boss battle system by alternating message windows with downloaded tutorial images.
 * Message steps advance when the hitmask is pressed. Download steps attach no handler and are
 * advanced from update once the image reports it has loaded. An image is released with Desponce
 * when the step after its description begins, before the next image is fetched.
 */
using UnityEngine;

namespace ellania.Tutorial
{
    //=================================================================
    // ボスバトル
    //=================================================================
    public class TutorialBossBattle : TutorialEvent
    {

		//=============================================================
		enum BossSystemImageId : int {
			/// <summary>
			/// These values are passed to TutorialImage.Download as image ids.
			/// </summary>
			kDifficulty = 15,
			Overview    = 16,
			Plates      = 17,
		};

        //=============================================================
        private int step_ = 0;
        private bool end_ = false;
        private tk2dUIItem target_ = null;
        private TutorialImage tutorial_image_ = null;

        public TutorialBossBattle( int in_param ) : base( in_param ){}

        public override void init()
        {
            setHitmaskEnable( true, false );
            target_ = getHitmaskUIItem();

            end_ = false;

            _mainStep();
        }

        /// <summary>
        /// Steps 1, 3 and 6 wait on a download. For example, at step 3 the overview image is
        /// loading; once IsLoadEnd is true, the step becomes 4 and the overview description opens.
        /// </summary>
        public override void update()
        {
            if( step_ == 1 ){
                if( tutorial_image_.IsLoadEnd() ){
                    step_ = 2;
                    _mainStep();
                }
            }
            if( step_ == 3 ){
                if( tutorial_image_.IsLoadEnd() ){
                    step_ = 4;
                    _mainStep();
                }
            }
            if( step_ == 6 ){
                if( tutorial_image_.IsLoadEnd() ){
                    step_ = 7;
                    _mainStep();
                }
            }
        }

        public override bool end_trigger()
        {
            return end_;
        }

        public override void final()
        {
            setHitmaskEnable( false, false );
        }

        private void _mainStep()
        {
            switch( step_ ){
            case 0:
                _stepStartBossBattle1();
                break;
            case 1:
                _stepDownload( BossSystemImageId.kDifficulty );
                break;
            case 2:
                _stepDifficultyDescription();
                break;
            case 3:
                _stepDesponce();
                _stepDownload( BossSystemImageId.Overview );
                break;
            case 4:
                _stepOverviewDescription1();
                break;
            case 5:
                _stepDesponce();
                _stepSortieLimitNumDescription1();
                break;
            case 6:
                _stepDownload( BossSystemImageId.Plates );
                break;
            case 7:
                _stepPlates3();
                break;
            case 8:
                _stepDesponce();
                _stepEnd();
                break;
            }
        }

		/// <summary>
		/// Increments step_ by one for each press and detaches itself first, because every message
		/// step attaches it again.
		/// </summary>
		private void _pushTarget()
		{
			playPageturnSE();
			target_.OnClick -= _pushTarget;
			step_++;
			_mainStep();
		}

		/// <summary>
		/// Closes the current window, fetches a fresh TutorialImage from the controller's image
		/// object, and places it 120 units up at z -1.
		/// </summary>
		private void _stepDownload( BossSystemImageId in_image_id )
		{
			closeWindow( );
            int p = ( int )in_image_id;
			tutorial_image_ = TutorialController.getImageObject().GetComponent<TutorialImage>();
            tutorial_image_.Download( p );
            tutorial_image_.transform.localPosition = new Vector3( 0, 120, -1 );
		}

		private void _stepDesponce()
		{
			tutorial_image_.Desponce( );
		}

        private void _stepStartBossBattle1()
        {
			target_.OnClick += _pushTarget;
			openWindow( 0, 0, "BossSystemStart1", true );
        }

		private void _stepDifficultyDescription()
        {
			target_.OnClick += _pushTarget;
			openWindow( 0, -420, "BossSystemDifficulty", true );
        }

		private void _stepOverviewDescription1(){
			target_.OnClick += _pushTarget;
			openWindow( 0, -420, "BossSystemOverview1", true );
		}

		private void _stepSortieLimitNumDescription1()
		{
			target_.OnClick += _pushTarget;
			openWindow( 0, 0, "BossSystemSortieLimitNum1", true );
			// The accent frame stays through the next download and is cleared in _stepPlates3.
			addAccentFrame( 0, 420, 265, 70, 1);
		}
        
        private void _stepPlates3()
        {
			clearAccentFrame();
			target_.OnClick += _pushTarget;
			openWindow( 0, -420, "BossSystemPlates3", false );
        }
        
        private void _stepEnd()
        {
			end_ = true;
        }
    }
}
