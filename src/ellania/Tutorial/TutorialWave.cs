/*
 * Battle tutorial about waves and speed controls. If param_ is 0, it only turns the hit mask on
 * and ends. Otherwise it moves the skill window onto the GameSystem layer and disables the
 * battle's Android back key. It then shows three explanations with accent frames: the wave, auto,
 * and triple speed. Each one advances on a click of the hit mask item, and step 3 ends the event.
 * Final restores the back key and the mask only when param_ is 1.
 */
using UnityEngine;

using ellania.Battle;

namespace ellania.Tutorial
{
	public class TutorialWave : TutorialEvent
	{
		int step_;
		bool end_ = false;
		
		private tk2dUIItem push_button_;
		private System.Action event_;
		
		public TutorialWave( int in_param ) : base( in_param ){}
		
		public override void init()
		{
			if ( param_ == 0 )
			{
				setHitmaskEnable( true , false );
				end_ = true;
				return;
			}
			
			BattleScene battle = BattleScene.instance;

			battle.skill_window.gameObject.layer = LayerMask.NameToLayer( "GameSystem" );
			ScriptHelper.SetLayerAllChildren( battle.skill_window.gameObject.transform );

			AndroidBackKey key = battle.gameObject.GetComponent< AndroidBackKey >();
			key.enabled = false;

			setHitmaskEnable( true , false );

			push_button_ = getHitmaskUIItem();
			
			end_ = false;
			step_ = 0;
			_setStep( step_ );
		}
		
		public override void update()
		{
			if ( event_ != null ) event_();
		}
		
		public override void final()
		{
			if ( param_ == 1 )
			{
				AndroidBackKey key = BattleScene.instance.gameObject.GetComponent< AndroidBackKey >();
				key.enabled = true;

				closeWindow();
				setHitmaskEnable( false , true );
			}
		}
		
		public override bool end_trigger(){ return end_; }
		
		private	void _setStep( int in_step )
		{
			// The window and frame are cleared before every step, so only the current step's
			// overlay shows.
			closeWindow();
			clearAccentFrame();
			
			switch( in_step )
			{
			case 0:		_setWave();		break;
			case 1:		_setAuto();		break;
			case 2:		_setx3();		break;
			case 3:		_setEnd();		break;
			}
		}
		
		private	void _setWave()
		{
			addAccentFrame( 235f, 508f, 190f, 70f, -1f );
			openWindow( 0f, 200f, "DescriptionWave", true );
			push_button_.OnClick += _pushButton;
		}
		
		private	void _setAuto()
		{
			addAccentFrame( 133f, 544f, 150f, 57f, 1f );
			openWindow( 0f, 200f, "DescriptionAuto", true );
			push_button_.OnClick += _pushButton;
		}
		
		private	void _setx3()
		{
			addAccentFrame( 254f, 544f, 150f, 57f, 1f );
			
			openWindow( 0f, 200f, "DescriptionThreeSpeed", false );
			push_button_.OnClick += _pushButton;
		}
		
		private	void _setEnd()
		{
			closeWindow();
			
			end_ = true;
		}
		
		private	void _pushButton()
		{
			playPageturnSE();

			// Each step subscribes _pushButton again, so removing it first keeps one subscription
			// for each click.
			push_button_.OnClick -= _pushButton;
			
			++step_;
			
			_setStep( step_ );
		}
		
		private	void _pushMaskDelete()
		{
			setHitmaskEnable( false, false );
			push_button_.OnClick -= _pushMaskDelete;
		}
	}
}
