/*
 * Three battle tutorial events that the tutorial runner drives through init, end_trigger and
 * final. TutorialTarget only turns the hit mask on, and it reports itself finished at once.
 * TutorialTargetOnly keeps a step counter: each click on the highlighted enemy's UI item moves it
 * from the lock step to the unlock step, and then to the end step. TutorialThreeWaveBoss moves the
 * skill window onto the GameSystem layer and caches the "State" PlayMaker FSM, and its step 0 sets
 * the end flag at once. Each click handler removes itself before it advances the step, because the
 * next step subscribes again.
 */
using UnityEngine;

using ellania.Battle;

namespace ellania.Tutorial
{
	/// <summary> 何もしない </summary>
	public class TutorialTarget : TutorialEvent
	{
		public TutorialTarget( int in_param ) : base( in_param ){}
		
		/// <summary>
		/// Init passes (true, false) to setHitmaskEnable, and final passes the reverse pair (false,
		/// true).
		/// </summary>
		public override void init(){ setHitmaskEnable( true, false ); }
		
		public override void final()
		{
			setHitmaskEnable( false, true );

			closeWindow();
		}
		
		/// <summary>
		/// Returning true lets the runner finish this event the first time it checks.
		/// </summary>
		public override bool end_trigger(){ return true; }
	};

	/// <summary>
	/// ボタンを指定してターゲットにする
	/// </summary>
	public class TutorialTargetOnly : TutorialEvent
	{
		private bool end_ = false;
		private int step_ = 0;
		private tk2dUIItem push_button_;
		

		public TutorialTargetOnly( int in_param ) : base( in_param ){}

		
		public override void init()
		{
			base.init();
			
			// The player's target is cleared so that the lock step starts with no character
			// selected.
			BattleScene.instance.SetPlayerTargetCharacter( null );
			
			setHitmaskEnable( true , false );
			
			_setStep( step_ );
		}
		
		public override void final()
		{
			setHitmaskEnable( false , true );
			
			BattleScene.instance.SetPlayerTargetCharacter( null );
			
			// The marker was passed to push in the lock step, and here its whole hierarchy is set
			// back to the Default layer.
			GameObject pointer_holder = BattleScene.instance.player_target_marker.gameObject;

			if ( pointer_holder != null )
			{
				pointer_holder.layer = LayerMask.NameToLayer( "Default" );
				ScriptHelper.SetLayerAllChildren( pointer_holder.transform );
			}
			
			clearArrow();
			closeWindow();
			clearAccentFrame();
		}
		
		public override bool end_trigger(){ return end_; }

		

		/// <summary>
		/// The arrow, window and accent frame are cleared first so that each step draws on an empty
		/// overlay. Step 0 locks, step 1 unlocks and step 2 ends the event. Any other value does
		/// nothing.
		/// </summary>
		private	void _setStep( int in_step )
		{
			clearArrow();
			closeWindow();
			clearAccentFrame();

			switch( in_step )
			{
			case 0:		_stepLock();		break;
			case 1:		_stepUnLock();		break;
			case 2:		_stepEnd();			break;
			}
		}
		
		private	void _stepLock()
		{
			SetTargetCharacter( 0 );

            push( BattleScene.instance.player_target_marker.gameObject );
		}

		private	void _stepUnLock()
		{
			SetTargetCharacter( 0 );
		}

		private	void _stepEnd()
		{
			end_ = true;
		}

		/// <summary>
		/// The handler unsubscribes from the clicked enemy item before it advances, because
		/// SetTargetCharacter subscribes it again in the next step.
		/// </summary>
		private	void _pushButton()
		{
			playPageturnSE();

			pop( push_button_.gameObject );
			
			push_button_.OnClick -= _pushButton;
			
			++ step_;
			
			_setStep( step_ );
		}

		/// <summary>
		/// Enemies are looked up by the name "EnemyCharacter" plus the id, starting at
		/// in_character_id and counting up. The search stops at the first object found or when the
		/// id reaches the enemy party length. For example, if EnemyCharacter0 is absent but
		/// EnemyCharacter1 exists, the second one is used.
		/// </summary>
		private	void SetTargetCharacter( int in_character_id )
		{
			GameObject find_game_object = null;

			while( find_game_object == null )
			{
				find_game_object = GameObject.Find( "EnemyCharacter" + in_character_id );
				in_character_id ++;
				if ( in_character_id >= BattleScene.instance.enemy_party.characters.Length ) break;
			}
				
			EnemyCharacter enemy_character = find_game_object.GetComponent< EnemyCharacter >();
			
			push_button_ = enemy_character.ui_item;
			
			push( push_button_.gameObject );
			
			push_button_.OnClick += _pushButton;
	
			Vector3 pos = find_game_object.transform.position;
			// The arrow is placed 30 units below the enemy's position with a rotation of 180, and
			// a 180 by 170 accent frame is placed 50 units above it.
			setArrow( pos.x, pos.y - 30, 180f );
			addAccentFrame( pos.x, pos.y + 50, 180, 170, 1.0f );
			
			// The text is picked by step_: step 0 shows "Target" and step 1 shows "Target2". Both
			// of these pass false as the tap flag, and only "Target3" would pass true.
			string[] text = { "Target", "Target2", "Target3" };
			
			bool is_tap = true;
			if ( text[ step_ ] == "Target" || text[ step_ ] == "Target2" )
			{
				is_tap = false;
			}
			
			openWindow( 0, 0, text[ step_ ], is_tap );
		}
	}

	public class TutorialThreeWaveBoss : TutorialEvent
	{
		private tk2dUIItem target_;
		public TutorialThreeWaveBoss( int in_param ) : base( in_param ){}

		private	bool				end_ = false;
		private	int					step_ = 0;
		/// <summary>
		/// update calls this delegate every frame while it is non-null, and each handler removes
		/// itself once its condition is met.
		/// </summary>
		private	System.Action		state_event_;

		private	PlayMakerFSM   fsm_;


		public override void init()
		{
			BattleScene git = BattleScene.instance;
			
			git.skill_window.gameObject.layer = LayerMask.NameToLayer( "GameSystem" );
			ScriptHelper.SetLayerAllChildren( git.skill_window.gameObject.transform );

			fsm_ = GameObject.Find( "State" ).GetComponent< PlayMakerFSM >();


			
			setHitmaskEnable( true, false );
			
			_setStep();
		}
		
		public override void update(){
			if ( state_event_ != null ) state_event_();
		}

		public override bool end_trigger()
		{
			return end_;
		}
		
		public override void final()
		{
			// The hit mask is touched only when param_ is 1, and then both arguments are false.
			if ( param_ == 1 )
			{
				setHitmaskEnable( false, false );
			}
		}



		
		private	void _setStep()
		{
			// Only step 0 is handled, and it ends the event straight away.
			switch( step_ )
			{
			case 0:
				_stepEnd();
				break;
			}
		}

		private	void _pushTarget()
		{
			target_.OnClick -= _pushTarget;

			closeWindow();
			++step_;

			_setStep();
		}
		

		private	void _stepApriCheer()
		{
			// The handler returns early until the FSM reaches PlayerTurnMain, so the polling in
			// update tries again on the next frame.
			if ( fsm_.ActiveStateName != "PlayerTurnMain" ) return;

			openWindow( 0f , 0f , "ApriGoWin" , true );

			state_event_ -= _stepApriCheer;
			
			target_ = getHitmaskUIItem();
			target_.OnClick += _pushTarget;
		}

		private	void _stepEnd()
		{
			end_ = true;
		}

	}
}
