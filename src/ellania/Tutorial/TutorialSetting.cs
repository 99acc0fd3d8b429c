/*
 * A party-setting tutorial with steps 0 to 12, chosen by step_ in _setStep. A step advances in one
 * of two ways. A click reaches _pushTarget, which unsubscribes, bumps step_ and calls _setStep. Or
 * a handler added to state_event_ is polled by update each frame until the setting FSM reaches an
 * expected state, and then it removes itself. Highlighted objects are passed to push and moved to
 * z -10, and later popped; target_ holds the current one. The event ends when the home portal
 * launcher is clicked in step 12.
 */
using System.Collections.Generic;
using UnityEngine;

using ellania.Setting;

namespace ellania.Tutorial
{
	public class TutorialSetting : TutorialEvent
	{
		private int step_;
		private bool end_ = false;
		private GameObject target_;
		private tk2dUIItem hit_item_;
		private int switch_;
		private System.Action state_event_;

		private PlayMakerFSM setting_fsm_;

		public TutorialSetting( int in_param ) : base( in_param )
		{
		}

		public override void init()
		{
			setHitmaskEnable( true , false );

			SettingMain setting_main = Singleton< SettingMain >.instance;
			// The setting screen's Android back key is disabled for the tutorial, and this class
			// never re-enables it.
			setting_main.android_back_key.enabled = false;

			setting_fsm_ = setting_main.main_fsm;

			hit_item_ = getHitmaskUIItem();

			_setStep();
		}

		public override void update()
		{
			if ( state_event_ != null ) state_event_();
		}

		public override bool end_trigger()
		{
			return end_;
		}

		public override void final()
		{
			// At this point target_ is the portal_launcher_home object from step 12.
			target_.layer = LayerMask.NameToLayer( "Portal" );
			pop( target_ );

			setHitmaskEnable( false, true );
		}

		private	void _pushTarget()
		{
			// hit_item_ may be the target's own item or the hit mask's item, so the handlers are
			// removed from both. Removing a handler that was never added has no effect.
			hit_item_   .OnClick        -= _potalLayerChange;

			if ( target_ != null ) pop( target_ );

			hit_item_.OnClick -= _pushTarget;

			if ( getHitmaskUIItem() != null )
			getHitmaskUIItem().OnClick -= _pushTarget;

			closeWindow();
			clearAccentFrame();
			++step_;

			_setStep();
		}

		private	void _setStep()
		{
			switch ( step_ )
			{
			case 0:
				state_event_ += _stepDescriptionSetting;
				break;

			case 1:
				_stepDescriptionSetting2();
				break;

			case 2:
				_stepSwapPositionCharacter1();
				break;

			case 3:
				_stepDescriptionAddPartyCharacter();
				break;

			// Step 4 has no content of its own; it bumps the step and recurses, so step 3 leads
			// straight to step 5.
			case 4:
				++ step_;

				_setStep();

				break;

			case 5:
				state_event_ += _stepAddPartyCharacter;
				break;
			case 6:
				state_event_ += _stepCompletionAddPartyCharacter;
				break;

			case 7:
				_stepDescriptionLeaderSwitching();
				break;

			case 8:
				_stepDescriptionLeaderSwitching2();
				break;

			case 9:
				_stepLeaveSetting();
				break;

			case 10:
				_stepLeaveSetting2();
				break;

			case 11:
				state_event_ += _stepDescriptionCost;
				break;

			case 12:
				_stepPartyTutorialEnd();
				break;
			}
		}

		private	void _stepDescriptionSetting()
		{

			if ( 
				setting_fsm_.ActiveStateName != "Main"
			) return;

			state_event_ -= _stepDescriptionSetting;
			
			hit_item_ = TutorialController.getHitMaskObject().GetComponent< tk2dUIItem >();
			hit_item_.OnClick += _pushTarget;

			openWindow( 0f, 160f, "DescriptionSetting", true );
		}

		private	void _stepDescriptionSetting2()
		{
			hit_item_ = TutorialController.getHitMaskObject().GetComponent< tk2dUIItem >();
			hit_item_.OnClick += _pushTarget;

			openWindow( 0f, 160f, "DescriptionSetting2", true );
		}

		private	void _stepSwapPositionCharacter1()
		{
			// The field character with base id 3000300 is the one the player is asked to move.
			target_ = _searchFieldCharacter( 3000300 );

			addAccentArrow2( -250f, 220f );

			Vector3 backup_pos = target_.transform.localPosition;

			push( target_ );
			// The z value is set to -10 while the character is highlighted;
			// _stepSwapPositionCharacter2 sets it to 2 when the swap is done.
			target_.transform.localPosition = new Vector3( backup_pos.x, backup_pos.y, -10 );

			state_event_ += _stepSwapPositionCharacter2;

			openWindow( 0f, -50f, "SwapPositionCharacter", false );
		}

		/// <summary>
		/// Each frame, a dragged ghost character is clamped to y 120 to 250 and then to x -150 to
		/// -100, with z -10. For example, a ghost at (-300, 400) ends up at (-150, 250).
		/// </summary>
		private	void _stepSwapPositionCharacter2()
		{
			if ( Singleton<SettingMain>.instance.party_firld.select_ghost_character != null )
			{
				Transform select_ghost_character_transform = Singleton<SettingMain>.instance.party_firld.select_ghost_character.transform;

				select_ghost_character_transform.position = new Vector3(
					select_ghost_character_transform.position.x,
					Mathf.Clamp( select_ghost_character_transform.position.y, 120f, 250f ),
					-10f
				);

				select_ghost_character_transform.position = new Vector3(
					Mathf.Clamp( select_ghost_character_transform.position.x, -150f, -100f ),
					select_ghost_character_transform.position.y,
					-10f
				);
			}

			// switch_ first waits for the FSM to enter "Change" and then for it to return to
			// "Main". If the 3000300 character's object is not named "character1", switch_ resets
			// to 0 and the step waits for another swap.
			if ( switch_ == 0 )
			{
				if ( setting_fsm_.ActiveStateName == "Change" )
				switch_ ++;
			}

			if ( switch_ > 0 )
			{
				if ( setting_fsm_.ActiveStateName == "Main" )
				{
					
					GameObject cahracter1 = _searchFieldCharacter( 3000300 );
					
					if ( cahracter1.name != "character1" )
					{
						switch_ = 0;
						return;
					}

					Vector3 backup_pos = target_.transform.localPosition;
					target_.transform.localPosition = new Vector3( backup_pos.x, backup_pos.y, 2 );

					state_event_ -= _stepSwapPositionCharacter2;
					pop( target_ );

					closeWindow();
					clearAccentFrame();

					step_ ++;
					_setStep();
				}
			}
		}

		private	void _stepDescriptionSwapPosition()
		{
			hit_item_ = TutorialController.getHitMaskObject().GetComponent< tk2dUIItem >();
			hit_item_.OnClick += _pushTarget;

			openWindow( 0f, 160f, "DescriptionSwapPosition", true );
		}
		

		private	void _stepDescriptionAddPartyCharacter()
		{
			target_ = GameObject.Find( "character_window4" );

			// Long tap is turned off on this window so that only a plain click reaches
			// _pushTarget.
			target_.GetComponent< CharacterWindow >().setLongTapFlag( false );

			push( target_ );
			target_.transform.localPosition = new Vector3( target_.transform.localPosition.x, target_.transform.localPosition.y, -10 );


			hit_item_ = target_.GetComponent< tk2dUIItem >();
			hit_item_.OnClick += _pushTarget;

			_activeAccentFrame( new Vector3( 155f, -365f, 0f ), new Vector2( 320f, 150f ) );

			openWindow( 0f, 160f, "DescriptionAddPartyCharacter", false );
		}

		private	void _stepAddPartyCharacter()
		{
			CharacterList character_list = Singleton<SettingMain>.instance.setting_list_holder.character_list;

			// The handler waits until the character list has entries, then highlights the icon at
			// index 2.
			if ( character_list.character_list.Count <= 0 ) return;

			state_event_ -= _stepAddPartyCharacter;


			var character = character_list.getCharacterIcon( 2 );
			character.setLongTapFlag( false );
			target_ = character.gameObject;




			push( target_ );

			// The frame is drawn 650 units to the left of the icon's world x position.
			_activeAccentFrame( new Vector3( target_.transform.position.x - 650f , target_.transform.position.y , 0f ), new Vector2( 135f, 135f ) );

			Vector3 target_backup = target_.transform.localPosition;
			target_.transform.localPosition = new Vector3( target_backup.x, target_backup.y, -10f );
	

			hit_item_ = target_.GetComponent< tk2dUIItem >();
			hit_item_.OnClick += _pushTarget;

			openWindow( 0f, 0f, "AddPartyCharacter", false );

		}

		private	void _stepCompletionAddPartyCharacter()
		{
			if ( 
				setting_fsm_.ActiveStateName != "Main"
			) return;

			state_event_ -= _stepCompletionAddPartyCharacter;

			hit_item_ = TutorialController.getHitMaskObject().GetComponent< tk2dUIItem >();
			hit_item_.OnClick += _pushTarget;

			openWindow( 0f, 160f, "CompletionAddPartyCharacter", true );
		}

		private	void _stepDescriptionLeaderSwitching()
		{
			hit_item_ = TutorialController.getHitMaskObject().GetComponent< tk2dUIItem >();
			hit_item_.OnClick += _pushTarget;

			_activeAccentFrame( new Vector3( -268f, 22f, 0f ), new Vector2( 120f, 80f ) );

			openWindow( 0f, 160f, "DescriptionLeaderSwitching", true );
		}

		private	void _stepDescriptionLeaderSwitching2()
		{
			// No new lookup is made here; this reuses the hit mask item that step 7 stored in
			// hit_item_.
			hit_item_.OnClick += _pushTarget;

			_activeAccentFrame( new Vector3( -268f, 22f, 0f ), new Vector2( 120f, 80f ) );

			openWindow( 0f, 160f, "DescriptionLeaderSwitching2", true );
		}

		private	void _stepLeaveSetting()
		{
			hit_item_ = TutorialController.getHitMaskObject().GetComponent< tk2dUIItem >();
			hit_item_.OnClick += _pushTarget;

			openWindow( 0f, 160f, "LeaveSetting", true );
		}



		private	void _stepLeaveSetting2()
		{
			target_ = GameObject.Find( "auto_button" );

			hit_item_ = target_.GetComponent< tk2dUIItem >();
			hit_item_.OnClick += _pushTarget;

			Vector3 target_backup = target_.transform.localPosition;

			push( target_ );
			target_.transform.localPosition = new Vector3( target_backup.x, target_backup.y, -10f );

			_activeAccentFrame( new Vector3( 284f, 32f, 0f ), new Vector2( 90f, 90f ) );

			openWindow( 0f, 160f, "LeaveSetting2", false );
		}



		private	void _stepDescriptionCost()
		{
			if ( 
				setting_fsm_.ActiveStateName != "Main"
			) return;

			state_event_ -= _stepDescriptionCost;

			hit_item_ = TutorialController.getHitMaskObject().GetComponent< tk2dUIItem >();
			hit_item_.OnClick += _pushTarget;

			// target_ still refers to the auto_button from step 10, which _pushTarget popped; it
			// is pushed again here.
			push( target_ );

			// Character windows 0 to 5 are checked. Only windows that hold a card with a character
			// get a 220 by 75 frame, offset by (-64, +67) from the window.
			for( int count_label_num = 0; count_label_num < 6; ++count_label_num)
			{
				var window = GameObject.Find( "character_window" + count_label_num ).GetComponent< CharacterWindow >();

				if ( window.card_entity != null && window.card_entity.chara_ != null )
				{
					var gameobject_pos = window.gameObject.transform.localPosition;
					_activeAccentFrame( new Vector3( gameobject_pos.x - 64 , gameobject_pos.y + 67 , gameobject_pos.z ), new Vector2( 220f, 75f ) );
				}
			}

			_activeAccentFrame( new Vector3( 0, 424, 0 ), new Vector2( 250f, 60f ) );

			openWindow( 0f, 160f, "DescriptionCost", true );
		}

		private	void _stepPartyTutorialEnd()
		{
			_activeAccentFrame( 
				new Vector3( 
					-250f , -513 , 0f 
				) , 
				new Vector2( 145 , 125 ) 
			);

			var target_object = GameSystem.portal_manager._launcher_ctrl.transform.FindChild( "portal_launcher_home" ).gameObject;
			target_ = target_object;
			
			push( target_object );
			
			target_.transform.localPosition = new Vector3( target_.transform.localPosition.x, target_.transform.localPosition.y, -10 );
			
			hit_item_ = target_object.GetComponent< tk2dUIItem >();
			// _potalLayerChange is added before _pushTarget, so it runs first on a click and sets
			// end_. _pushTarget then moves step_ to 13, which _setStep does not handle.
			hit_item_.OnClick += _potalLayerChange;
			hit_item_.OnClick += _pushTarget;

			openWindow( 0f, 160f, "PartyTutorialEnd", false );
		}

		private	void _potalLayerChange()
		{
			GameSystem.portal_manager._launcher_ctrl.transform.FindChild( "portal_launcher_home" ).gameObject.layer = LayerMask.NameToLayer( "Portal" );
			
			hit_item_       .OnClick -= _potalLayerChange;

			end_ = true;
		}

		/// <summary>
		/// The z value of the position is dropped, and 1.0 is passed as the frame's last argument.
		/// </summary>
		private	void _activeAccentFrame( Vector3 in_postion , Vector2 in_scale )
		{
			Vector2 arrow_pos = new Vector2( in_postion.x, in_postion.y );
			addAccentFrame( arrow_pos.x, arrow_pos.y, in_scale.x, in_scale.y, 1.0f );
		}

		/// <summary>
		/// For each field character, the method scans card_list_ for the card whose card_id equals
		/// the character's instance_id. It returns the first field object whose base_id matches, or
		/// null if none match.
		/// </summary>
		private	GameObject	_searchFieldCharacter( int in_base_id )
		{
			List< GameObject > character_list = Singleton< SettingMain >.instance.party_firld.characters_list;

			GameObject target_character = null;

			foreach( GameObject character_object in character_list )
			{
				FieldCharacter field_character = character_object.GetComponent< FieldCharacter >();

				bool find = false;

				foreach( CardData character in  GameSystem.instance.game_data.card_list_ )
				{
					if ( field_character.instance_id != character.card_id ) continue;

					if   ( character.base_id == in_base_id )
					{
						find = true;
						target_character = character_object.gameObject;
						break;
					}
				}

				if ( find ) break;
			}

			return target_character;
		}
	}
}
