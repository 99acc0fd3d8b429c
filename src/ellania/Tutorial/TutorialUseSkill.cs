/*
 * Battle tutorial for using a skill. Init sets every player character's attack to 13000 and
 * recalculates their parameters. Step 0 highlights the guts gauge button and advances when a skill
 * starts. Step 1 drops the mask and polls until the time limit gauge is active. Step 2 highlights
 * character window param_ and advances on its long-tap item's click. Step 3 either loops back to
 * step 2 or ends. Final releases the skill selection timer and removes all tutorial overlays.
 */
using UnityEngine;

using ellania.Battle;

namespace ellania.Tutorial
{
	public class TutorialUseSkill : TutorialEvent
	{
		private tk2dUIItem push_button_;
		private int step_;
		private int select_counter_;
		private bool  is_caltavan_icon_swaip_ = false;
		private	bool end_ = false;
		private UILongTap ui_long_tap_;
		
		public TutorialUseSkill( int in_param ) : base( in_param ){}
		
		public override void init()
		{
			foreach( Character character in BattleScene.instance.player_party.characters )
			{
				character.data.attack_ = 13000;
				character.CalculateParameter();
			}
			
			// This handler hides the tutorial icon the first time a skill starts, then
			// unsubscribes itself.
			BattleScene.instance.player_party_information_window.guts_gauge.on_skill_start += _clearTutorialCaltavanIcon;

			// param_ is the first character window index, and _stepCheck lowers it after each
			// selection. Windows 5, 4, 3, 2, 1 and 0 are highlighted in turn.
			param_ = 5;
			
			setHitmaskEnable( true , true );
			
			_setStep( step_ );
		}
		
		public override void update()
		{
			switch( step_ )
			{
			case 1:		_updateWait();	break;
			}
			
			// This is a one-shot flag set in _stepUse, so the icon's move starts on the next
			// update.
			if ( is_caltavan_icon_swaip_ )
			{
				TutorialCaltavanIcon target = TutorialController.getCaltavanIconObject().GetComponent< TutorialCaltavanIcon >();
				target.point_move.setParameter();
				target.point_move.start();
				
				is_caltavan_icon_swaip_ = false;
			}
		}
		
		public override void final()
		{
			BattleScene.instance.tutorial_data.stop_skill_selection_timer_ = false;

			setHitmaskEnable( false , true );

			allRemove();
		}
		
		public override bool end_trigger()
		{
			return end_;
		}

		
		
		private	void _pushButton()
		{
			playPageturnSE();

			clearAccentFrame();
			
			// Different steps subscribe _pushButton to different sources, so it is removed from
			// all three.
			push_button_.OnClick -= _pushButton;
			BattleScene.instance.player_party_information_window.guts_gauge.on_skill_start -= _pushButton;
			if ( ui_long_tap_ != null )
			{
				ui_long_tap_.on_click -= _pushButton;
			}
			
			++step_;
			
			_setStep( step_ );
		}
		
		private	void _setStep( int in_step )
		{
			switch( in_step )
			{
			case 0:		_stepUse();			break;
			case 1:		_stepWait();		break;
			case 2:		_stepSelect();		break;
			case 3:		_stepCheck();		break;
			case 4:		_stepEnd();			break;
			}
		}

		private	void _stepUse()
		{
			push_button_ = BattleScene.instance.player_party_information_window.guts_gauge.button_ui_item;

			push( push_button_.gameObject );
			
			BattleScene.instance.player_party_information_window.guts_gauge.on_skill_start +=_pushButton;

			setArrow( 0, -60, 0f );
			addAccentCircle( 0f, -400f, 50f, 50f );
			addAccentArrow( 0f, -240f );
			
			TutorialController.getCaltavanIconObject().SetActive( true );
			
			is_caltavan_icon_swaip_ = true;

                                                           
			var guts_gauge = BattleScene.instance.player_party_information_window.guts_gauge;
			guts_gauge.transform.FindChild("IconGroup/IconRoot/Icon").gameObject.GetComponent< tk2dUIItem >().enabled = true;

			openWindow( 0f, 160f, "UseSkill", false );
		}
		
		private	void _stepWait()
		{
			pop( push_button_.gameObject );
			
			setHitmaskEnable( false , true );

			clearArrow();
			clearAccentFrame();
			closeWindow();
		}

		private	void _updateWait()
		{
			SkillSelectionTimeLimitGauge gauge = BattleScene.instance.player_party_information_window.time_limit_gauge;

			if ( gauge.gameObject.activeSelf )
			{
				++ step_;
				_setStep( step_ );
			}
		}
		
		private	void _stepSelect()
		{
			setHitmaskEnable( true , true );

			// The skill selection timer is held while the player selects; final sets this flag
			// back to false.
			BattleScene.instance.tutorial_data.stop_skill_selection_timer_ = true;

			PlayerCharacterInformationWindow character = BattleScene.instance.player_party_information_window.characters[ param_ ];
			Vector2 character_pos = new Vector2( character.gameObject.transform.position.x, character.gameObject.transform.position.y );
			addAccentFrame( character_pos.x, character_pos.y, 265f, 115f, 1f );
			
			ui_long_tap_ = character.ui_long_tap;

			push( ui_long_tap_.gameObject );
			ui_long_tap_.on_click += _pushButton;
			setArrow( character.transform.position.x, character.transform.position.y + 70, 0f );
			
			++ select_counter_;

			openWindow( 0f, 160f, "SkillSelect", false );
		}
		
		private	void _stepCheck()
		{
			pop( push_button_.gameObject );
			pop( ui_long_tap_.gameObject );

			// The select count rises once per visit to step 2. After the sixth selection the count
			// is 6, so the flow goes to step 4 instead of back to step 2.
			if ( select_counter_ < 6 )
			{
				--param_;
				step_ = 2;
			}
			else
			{
				++ step_;
			}
			
			_setStep( step_ );
		}
		
		private	void _stepEnd()
		{
			clearArrow();
			closeWindow();
			
			end_ = true;
		}
		
		private	void _clearTutorialCaltavanIcon()
		{
			TutorialController.getCaltavanIconObject().SetActive( false );
			
			BattleScene.instance.player_party_information_window.guts_gauge.on_skill_start -= _clearTutorialCaltavanIcon;
		}
	}
}
