/*
 * Teaches battle piece use as a step sequence driven by _setStep, where most steps advance on a
 * hitmask press through _pushButton. Step 3 instead spawns piece energy and is advanced from
 * update once the appli object goes inactive. Steps 6 and 9 advance on the real piece button and
 * use button; each is pushed while it is the target and popped at the next step. The battle's
 * Android back key is disabled in init and re-enabled in stepEnd, which also sets end_.
 */
using UnityEngine;
using tk2dRuntime.TileMap;
using ellania.Battle;
using ellania.Tutorial;

namespace ellania.Tutorial
{
    //=================================================================
    // ピース使用法
    //=================================================================
    public class TutorialBattlePiece : TutorialEvent
    {

        //=============================================================
        private BattleScene battle_scene_ = null;
        private int         step_         = 0;
        private bool        end_          = false;
        private tk2dUIItem  hitmask_button_ = null;
        private tk2dUIItem  push_button_    = null;
        
        public TutorialBattlePiece( int in_param ) : base( in_param ){}

        public override void init()
        {
            base.init();
            battle_scene_ = BattleScene.instance;
            AndroidBackKey key = battle_scene_.GetComponent<AndroidBackKey>();
            key.enabled = false;
            setHitmaskEnable( true, false );
            hitmask_button_ = getHitmaskUIItem();
            end_ = false;
            step_ = 0;
            _setStep( step_ );
        }

        public override bool end_trigger()
        {
            return end_;
        }

        public override void final()
        {
            setHitmaskEnable( false, true );
            clearArrow();
            closeWindow();
            clearAccentFrame();
        }

        /// <summary>
        /// update acts only during step 3, polling for the energy effect to finish.
        /// </summary>
        public override void update()
        {
            switch( step_ )
            {
                case 3  : updateEnergy();  break;
            }
        }

        /// <summary>
        /// Only the message window is closed between steps; arrows and accent frames stay until a
        /// later step or final clears them.
        /// </summary>
        private void _setStep( int in_step )
        {
            closeWindow();
            switch( in_step )
            {
                case 0  : stepStart();       break;
                case 1  : stepStart2();      break;
                case 2  : stepStart3();      break;
                case 3  : stepEnergy();      break;
                case 4  : stepStart4();      break;
                case 5  : stepIcon();        break;
                case 6  : stepIcon2();       break;
                case 7  : stepUsePopup();    break;
                case 8  : stepUsePopup2();   break;
                case 9  : stepUse();         break;
                case 10 : stepEnd();         break;
            }
        }


        private void stepStart()
        {
            openWindow( 0, 30, "BattlePieceStart", true );
            push_button_ = hitmask_button_;
            push_button_.OnClick += _pushButton;
        }
        
        private void stepStart2()
        {
            openWindow( 0, 30, "BattlePieceStart2", true );
            push_button_ = hitmask_button_;
            push_button_.OnClick += _pushButton;
        }
        
        private void stepStart3()
        {
            openWindow( 0, 30, "BattlePieceStart3", true );
            push_button_ = hitmask_button_;
            push_button_.OnClick += _pushButton;
        }

        private void stepEnergy()
        {
            // No handler is attached here, so no press advances this step; updateEnergy moves on
            // to step 4.
            battle_scene_.player_party.SpawnBattlePieceEnergyByAppli( 2 );
        }

        private void updateEnergy()
        {

            // This check runs on each update during step 3. Once the appli GameObject is inactive,
            // the step increments to 4.
            bool active = battle_scene_.appli.gameObject.activeSelf;
            
            if( !active )
            {
                step_ ++;
                _setStep( step_ );
            }
        }

        private void stepStart4()
        {
            openWindow( 0, 30, "BattlePieceStart4", true );
            push_button_ = hitmask_button_;
            push_button_.OnClick += _pushButton;
        }

        private void stepStart5()
        {
            openWindow( 0, 30, "BattlePieceStart5", false );
            push_button_ = hitmask_button_;
            push_button_.OnClick += _pushButton;
        }

        private void stepIcon()
        {
            addAccentFrame( 0, -510, 120, 120, 1);
            openWindow( 0, 230, "BattlePieceIcon", true );
            push_button_ = hitmask_button_;
            push_button_.OnClick += _pushButton;
        }
        
        private void stepIcon2()
        {
            setArrow( 0, -430, 0);
            openWindow( 0, 230, "BattlePieceIcon2", false );
            // param_ is used as an index into battle_piece_objects, selecting which piece slot is
            // taught. That slot's UI item, not the hitmask, advances the step.
            var ui_item = battle_scene_.player_party_information_window.battle_piece_objects[param_].ui_item;
            push(ui_item.gameObject);
            push_button_ = ui_item;
            push_button_.OnClick += _pushButton;
        }
        
        private void stepUsePopup()
        {
            // Clears the arrow and frame left by steps 5 and 6, and pops the piece button pushed
            // in step 6.
            clearArrow();
            clearAccentFrame();
            pop(push_button_.gameObject);
            openWindow( 0, -350, "BattlePieceUsePopup", true );
            push_button_ = hitmask_button_;
            push_button_.OnClick += _pushButton;
        }
        
        private void stepUsePopup2()
        {
            
            openWindow( 0, -350, "BattlePieceUsePopup2", true );
            push_button_ = hitmask_button_;
            push_button_.OnClick += _pushButton;
        }
        
        private void stepUsePopup3()
        {
            openWindow( 0, -350, "BattlePieceUsePopup3", false );
            push_button_ = hitmask_button_;
            push_button_.OnClick += _pushButton;
        }
        
        private void stepUseButton()
        {
            push_button_ = hitmask_button_;
            push_button_.OnClick += _pushButton;
        }
        
        private void stepUseButton2()
        {
            push_button_ = hitmask_button_;
            push_button_.OnClick += _pushButton;
        }
        
        private void stepUse()
        {
            setArrow( 120, -117, 180);
            addAccentCircle( 120, -18, 80, 80);
            openWindow( 0, -350, "BattlePieceUse", false );
            // The battle piece window's use button becomes the trigger, so the player must press
            // it to reach stepEnd.
            var ui_item = battle_scene_.battle_piece_window.use_ui_item;
            push(ui_item.gameObject);
            push_button_ = ui_item;
            push_button_.OnClick += _pushButton;
        }

        private void stepEnd()
        {
            // Pops the use button pushed in stepUse; the back key is re-enabled here rather than
            // in final.
            pop(push_button_.gameObject);

			AndroidBackKey key = battle_scene_.GetComponent<AndroidBackKey>();
			key.enabled = true;
            end_ = true;
        }

        /// <summary>
        /// Detaches from the current trigger before advancing, because each step attaches
        /// _pushButton again.
        /// </summary>
        private void _pushButton()
        {
            push_button_.OnClick -= _pushButton;
            step_++;
            _setStep( step_ );
        }
    }
}
