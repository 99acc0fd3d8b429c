/*
 * Explains character classes and their compatibility, using a downloaded image and accent frames
 * on the party windows. param_ picks the path. With 0, an intro window is shown; after the
 * download come the fighter, defender, grappler and healer steps. With any other value the intro
 * is skipped, and the download leads straight to the compatibility step. Message steps advance
 * through _pushButton on a hitmask press, and the download step is advanced from update.
 */
using UnityEngine;
using tk2dRuntime.TileMap;
using ellania.Battle;
using ellania.Tutorial;

namespace ellania.Tutorial
{
    //=================================================================
    // クラス解説
    //=================================================================
    public class TutorialClass : TutorialEvent
    {

        //=============================================================
        private tk2dUIItem	hitmask_button_		= null;
		private TutorialImage tutorial_image_	= null;
		private int step_ = 0;
		private bool end_ = false;

		public TutorialClass( int in_param ) : base( in_param ){}
		
		public override void init()
		{
            base.init();
            setHitmaskEnable( true, false );
            hitmask_button_ = getHitmaskUIItem();
			end_ = false;
			step_ = 0;
			_setStep( step_ );
		}
		
		public override void update()
		{
            // Step 1 attaches no handler, so only this check leaves it. With param_ 0 the step
            // moves to the class steps at 2; any other value moves to the compatibility step at 6.
            if( step_ == 1 ){   // download
                if( tutorial_image_.IsLoadEnd() ){
					if( param_ == 0 ){
                        step_ = 2;
                    }else{
                        step_ = 6;
                    }
					_setStep( step_ );
                }
            }
        }
		
		public override void final()
		{
            setHitmaskEnable( false, true );
            clearArrow();
            closeWindow();
			clearIcon();
			// Releases the image, which _stepEnd also does.
			tutorial_image_.Desponce( );
		}
		
		public override bool end_trigger()
        {
            return end_;
        }
		
		private void _setStep( int in_step )
        {
            clearArrow();
            closeWindow();
            // Arrows and the window are cleared for every step, but accent frames only from step 2
            // on, each time before the new frames are drawn.
            switch( in_step ){
                case 0:     _stepApriClassDescription();    break;
                case 1:     _stepDownload();    break;
                case 2:     clearAccentFrame(); _stepFightter();    break;
                case 3:     clearAccentFrame(); _stepDefender();    break;
                case 4:     clearAccentFrame(); _stepGrappler();    break;
                case 5:     clearAccentFrame(); _stepHealer();      break;
                case 6:     clearAccentFrame(); _stepElement();     break;
                case 7:     clearAccentFrame(); _stepEnd();         break;
            }
        }

		private void _stepApriClassDescription()
		{
		    // For any nonzero param_ the step increments at once to 1, so the download starts
		    // without a press.
		    if( param_ == 0 ){
				// アプリのクラス解説
				openWindow( 0, 0, "ApriClassDescription", true );
				hitmask_button_.OnClick += _pushButton;
			}else{
                step_ ++;
                _setStep( step_ );
            }
		}
        
        private void _stepDownload()
        {
			// Image id 13 is used for param_ 0 and 12 otherwise.
			int p = 0;
			if( param_ == 0 ){
                p = 13;
			}else{
				p = 12;
			}
			tutorial_image_ = TutorialController.getImageObject().GetComponent<TutorialImage>();
			tutorial_image_.Download( p );
			tutorial_image_.transform.localPosition = new Vector3( 0, 230, -1 );
        }
		
		private void _stepFightter()
		{
			// Frames characters 0, 1 and 2 together for the fighter explanation.
			SetCharacterFrame( 0 );
			SetCharacterFrame( 1 );
			SetCharacterFrame( 2 );

			addClassIcon( -12, -448, 0 );
			
			SetClassPopup( 0, "ClassFighter1" );
			hitmask_button_.OnClick += _pushButton;
		}

		private void _stepDefender()
		{
			SetCharacterFrame( 4 );

			addClassIcon( 62, -448, 1 );
			
			SetClassPopup( 1, "ClassDefender1" );
			hitmask_button_.OnClick += _pushButton;
		}

		private void _stepGrappler()
		{
			SetCharacterFrame( 3 );

			addClassIcon( 128, -448, 2 );
			
			SetClassPopup( 2, "ClassGrappler1" );
			hitmask_button_.OnClick += _pushButton;
		}
		
        private void _stepHealer()
		{
            SetCharacterFrame( 5 );
			
			addClassIcon( 128, -449, 3 );
			
			SetClassPopup( 3, "ClassHealer1" );
			hitmask_button_.OnClick += _pushButton;
            // Setting step_ to 6 means the next press increments it to 7 and runs _stepEnd, so
            // with param_ 0 the compatibility window of step 6 is not shown.
            step_ = 6; // 最後にスキップ
		}

		private void _stepElement()
		{
			// 相性解説
			openWindow( 0, -470, "ClassCompatibility1", true );
			hitmask_button_.OnClick += _pushButton;
		}
		
		private void _stepElement3()
		{
			// 相性解説
			openWindow( 0, -470, "ClassCompatibility2", true );
			hitmask_button_.OnClick += _pushButton;
		}
		
		private void _stepEnd()
        {
            tutorial_image_.Desponce( );
			end_ = true;
        }
		
		/// <summary>
		/// clearIcon runs on every press, so each class icon lasts only for its own step.
		/// </summary>
		private void _pushButton()
		{
			playPageturnSE();
			clearIcon();
			hitmask_button_.OnClick -= _pushButton;
			step_ ++;
			_setStep( step_ );
		}
        
        private PlayerCharacterInformationWindow GetCharacterWindow( int in_character_id )
        {
            var window = BattleScene.instance.player_party_information_window;
            var characters = window.characters;
            return characters[in_character_id];
        }
        
        private void SetCharacterFrame( int in_character_id )
        {
            var window = GetCharacterWindow( in_character_id );
            var point  = window.transform.position;
            addAccentFrame( point.x, point.y, 265, 115, 1);
        }
		
		/// <summary>
		/// Class rows are 125 units apart, starting from y 425: class 0 is at 425, 1 at 300, 2 at
		/// 175 and 3 at 50.
		/// </summary>
		private void SetClassPopup( int in_class, string in_message_id )
        {
			addAccentFrame( 0, 425 - ( 125 * in_class ) , 570, 145, 1);
			openWindow( 0, -470, in_message_id, true );
        }
    }
}
