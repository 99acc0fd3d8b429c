/*
 * Walks the player through the attack screen as a numbered sequence of steps. _setStep shows each
 * step after clearing the previous arrow, window and accent frames. Early steps advance when the
 * full-screen hitmask is pressed; steps 4 to 6 advance on a long tap of a highlighted character
 * window instead; step 9 sets end_, which end_trigger reports. _pushButton is the single advance
 * point: it detaches itself from both the current button and the long-tap item before moving on,
 * so each step attaches a fresh handler.
 */
using UnityEngine;
using tk2dRuntime.TileMap;
using ellania.Battle;
using ellania.Tutorial;

namespace ellania.Tutorial
{
    //=================================================================
    // 攻撃
    //=================================================================
    public class TutorialAttack : TutorialEvent
    {
        
        //=============================================================
        private int step_ = 0;
        private bool end_ = false;
        private tk2dUIItem hitmask_button_ = null;
        private tk2dUIItem push_button_ = null;
        private UILongTap ui_long_tap_ = null;

        public TutorialAttack( int in_param ) : base( in_param ){}

        public override void init()
        {
            // Moves the skill window and its children to the GameSystem layer, and disables the UI
            // item on the guts gauge icon for the rest of the tutorial.
            BattleScene.instance.skill_window.gameObject.layer
                = UnityEngine.LayerMask.NameToLayer( "GameSystem" );
            BattleScene.instance.skill_window.gameObject.transform.SetLayerAllChildren();
            
            var guts_gauge = BattleScene.instance.player_party_information_window.guts_gauge;
            guts_gauge.transform.FindChild("IconGroup/IconRoot/Icon").gameObject
                .GetComponent<tk2dUIItem>().enabled = false;

            setHitmaskEnable( true, false );
            hitmask_button_ = getHitmaskUIItem();

            end_ = false;
            step_ = 0;

            // step_ starts at 0, so the first screen is the app tutorial start window.
            _setStep( step_ );
        }

        public override void final()
        {
            setHitmaskEnable( false, true );
            clearArrow();
            closeWindow();
            clearAccentFrame();
        }

        public override bool end_trigger()
        {
            return end_;
        }
        
        /// <summary>
        /// Values outside 0 to 9 only clear the screen aids and show nothing new.
        /// </summary>
        private void _setStep( int in_step )
        {
            clearArrow();
            closeWindow();
            clearAccentFrame();
            
            switch( in_step )
            {
                case 0  : _stepApriTutorial();                  break;
                case 1  : _stepPlayerParty();                   break;
                case 2  : _stepEnemyParty();                    break;
                case 3  : _stepCommandArea();                   break;
                case 4  : _stepAttack2();                       break;
                case 5  : _stepAttack3();                       break;
                case 6  : _stepAttack4();                       break;
                case 7  : _stepCombo();                         break;
                case 8  : _stepRemainingCharacter();            break;
                case 9  : _stepEnd();                           break;
            }
            
        }

		private void _stepApriTutorial()
		{
			openWindow( 0, -200, "ApriTutorialStart", true );
			// The hitmask is the button for this step, so a press anywhere on it advances to step
			// 1.
			push_button_ = hitmask_button_;
			push_button_.OnClick += _pushButton;
		}

        private void _stepPlayerParty()
        { 
            addAccentFrame( -165, 160, 300, 450, 1);
            openWindow( 0, -200, "PlayerParty", true );
            push_button_ = hitmask_button_;
            push_button_.OnClick += _pushButton;

        }

        private void _stepEnemyParty()
        { 
            addAccentFrame( 165, 160, 300, 450, 1);
            openWindow( 0, -200, "EnemyParty", true );
            push_button_ = hitmask_button_;
            push_button_.OnClick += _pushButton;
        }

        private void _stepCommandArea()
        {
            // The frame is placed relative to the world position of the object named
            // PlayerCharacter0, 5 units to the right and 65 up; character 0 is framed without an
            // arrow.
            var attack_area = UnityEngine.GameObject.Find("PlayerCharacter0").transform.position;
            addAccentFrame( attack_area.x + 5, attack_area.y + 65, 150, 150, 1);
            openWindow( 0, 80, "CommandArea", false );
            SetCharacterFrame( 0, false );
            push_button_ = hitmask_button_;
            push_button_.OnClick += _pushButton;
        }

        /// <summary>
        /// Frames character 0 with an arrow and attaches _pushButton to its long tap. The previous
        /// press removed the hitmask handler, so only that long tap advances.
        /// </summary>
        private void _stepAttack2()
        {
            SetCharacterFrame( 0, true );
        }
        
        private void _stepAttack3()
        {
            // Pops the previous step's long-tap object before the next character's is pushed,
            // which keeps push and pop paired.
            pop(ui_long_tap_.gameObject);
            SetCharacterFrame( 2, true );
        }

        private void _stepAttack4()
        {
            pop(ui_long_tap_.gameObject);
            SetCharacterFrame( 3, true );
        }

		private void _stepCombo()
        {
            // push_button_ still refers to the hitmask here, because steps 4 to 6 did not reassign
            // it.
            pop(push_button_.gameObject);
            pop(ui_long_tap_.gameObject);
            addAccentFrame( -110, 460, 430, 150, 1);
            openWindow( 0, 130, "Combo", true );
            push_button_ = hitmask_button_;
            push_button_.OnClick += _pushButton;
        }

        private void _stepCombo2()
        {
            pop(push_button_.gameObject);
            addAccentFrame( -110, 460, 430, 150, 1);
            openWindow( 0, 130, "Combo2", true );
            push_button_ = hitmask_button_;
            push_button_.OnClick += _pushButton;
        }

        private void _stepRemainingCharacter()
        { 
            openWindow( 0, 130, "RemainingAttackCharacter", false );
            push_button_ = hitmask_button_;
            push_button_.OnClick += _pushButton;
        }

        private void _stepEnd()
        {
            push_button_.OnClick -= _pushTurnEnd;
            if( ui_long_tap_ != null )
            {
                ui_long_tap_.on_click -= _pushButton;
            }
            // Setting end_ lets end_trigger return true; the screen aids are removed in final.
            end_ = true;
        }

        /// <summary>
        /// Removes itself from both the current button and the last long-tap item before advancing,
        /// so the next step starts with no leftover subscription and each press moves exactly one
        /// step.
        /// </summary>
        private void _pushButton()
        {
            playPageturnSE();
            push_button_.OnClick -= _pushButton;
            if( ui_long_tap_ != null )
            {
                ui_long_tap_.on_click -= _pushButton;
            }
            step_++;
            _setStep( step_ );
        }

        /// <summary>
        /// Turns off the button of every character in the party information window.
        /// </summary>
        private void _pushTurnEnd()
        {
            var window = BattleScene.instance.player_party_information_window;
            var characters = window.characters;
            foreach( var chara in characters ){
                chara.SetButtonEnable( false );
            }
        }
        
        /// <summary>
        /// in_character_id is an index into the window's character list and must be within its
        /// range.
        /// </summary>
        private PlayerCharacterInformationWindow GetCharacterWindow( int in_character_id )
        {
            var window = BattleScene.instance.player_party_information_window;
            var characters = window.characters;
            return characters[in_character_id];
        }

        /// <summary>
        /// The accent frame is always drawn at the window's position, 265 by 115. With in_arrow
        /// set, the window's long tap also becomes the advance trigger, is pushed, and gets an
        /// arrow 50 units below it at angle 180.
        /// </summary>
        private void SetCharacterFrame( int in_character_id, bool in_arrow )
        {
            var window = GetCharacterWindow( in_character_id );
            var point  = window.transform.position;
            
            if( in_arrow )
            {
                ui_long_tap_ = window.ui_long_tap;
                ui_long_tap_.on_click += _pushButton;
                push(ui_long_tap_.gameObject);
                setArrow( point.x, point.y - 50, 180 );
            }
            addAccentFrame( point.x, point.y, 265, 115, 1);
        }

        /// <summary>
        /// Marks every character in the player party as having acted.
        /// </summary>
        private void TrunEnd()
        {
            var characters = BattleScene.instance.player_party.characters;
            foreach( var chara in characters ){
                chara.acted = true;
            }
        }
        
        /// <summary>
        /// True only when no character window in the party information window still has its button
        /// enabled.
        /// </summary>
        private bool PlayerIsEnd()
        {
            var window = BattleScene.instance.player_party_information_window;
            var characters = window.characters;
            foreach( var chara in characters ){
                if( chara.button_enabled ){
                    return false;
                }
            }
            return true;
        }
    }
}
