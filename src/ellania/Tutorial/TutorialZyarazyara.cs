/*
 * Battle tutorial that explains the orb and the fighter. Step 0 starts downloading tutorial image
 * 14, and update waits for it to load. Step 1 shows the orb description over the hit mask. A click
 * hides the image, disables the guts gauge icon's tk2dUIItem and shows the fighter text. A further
 * click disables the icon's BoxCollider2D and ends the event. Final moves every character
 * information window and its children to the UI layer.
 */
using UnityEngine;

using ellania.Battle;

namespace ellania.Tutorial
{
	public class TutorialZyarazyara : TutorialEvent
	{
		private	tk2dUIItem  push_button_;

		TutorialImage		tutorial_image_;
		int					step_;
		bool				end_;

		public TutorialZyarazyara( int in_param ) : base( in_param ){}
			
		public override void init()
		{
			base.init();

			BattleScene.instance.SetPlayerTargetCharacter( null );

			setHitmaskEnable( true, false );
			
			end_ = false;
			step_ = 0;
			
			tutorial_image_ = null;
			
			_setStep( step_ );
		}
		
		public override void update(){
			// The step moves on only in step 0, after _stepDownload has set the image and reported
			// that loading has ended.
			if ( step_ == 0 )
			if ( tutorial_image_ != null )
			if ( tutorial_image_.IsLoadEnd() )
			{
				step_ = 1;
				_setStep( step_ );
			}
		}
		
		public override void final()
		{
			setHitmaskEnable( false , false );
			clearArrow();
			closeWindow();
			clearAccentFrame();

			foreach( PlayerCharacterInformationWindow character in BattleScene.instance.player_party_information_window.characters )
            {
			    character.gameObject.layer = LayerMask.NameToLayer( "UI" );
			    ScriptHelper.SetLayerAllChildren( character.transform );
            }
			
			tutorial_image_.Desponce();
		}

		public override bool end_trigger(){ return end_; }

		
		private	void _setStep( int in_step )
		{
			clearArrow();
			closeWindow();
			clearAccentFrame();

			switch( in_step )
			{
			case 0:		_stepDownload();					break;
			case 1:		_stepEllaniaOrbDescription();			break;
			case 2:		_stepEllaniaFighter();				break;
			case 3:		_stepEnd();							break;
			}
		}
		
		private	void _stepDownload()
		{
			int image_id = 14;
			
			tutorial_image_ = TutorialController.getImageObject().GetComponent< TutorialImage >();
			tutorial_image_.Download( image_id );
			// The image is placed at y 230 with z -1.
			tutorial_image_.transform.localPosition = new Vector3( 0.0f, 230.0f, -1.0f ); 

		}
		private	void _stepEllaniaOrbDescription()
		{
			push_button_ = getHitmaskUIItem();
			push_button_.OnClick += _pushButton;

			openWindow( 0f, -280f, "EllaniaOrbDescription", true );

		}

		private	void _stepEllaniaFighter()
		{
			clearAccentFrame();
			tutorial_image_.Desponce();

			push_button_ = getHitmaskUIItem();
			push_button_.OnClick += _pushButton;
			
            var guts_gauge = BattleScene.instance.player_party_information_window.guts_gauge;
			guts_gauge.transform.FindChild("IconGroup/IconRoot/Icon").gameObject.GetComponent< tk2dUIItem >().enabled = false;

			openWindow( 0f, 100f, "ZyarazyaraEllaniaFighter", false );
		}

		private	void _stepEnd()
		{
			BattleScene.instance.player_party_information_window.guts_gauge.transform.FindChild("IconGroup/IconRoot/Icon").gameObject.GetComponent< BoxCollider2D >().enabled = false;
			end_ = true;
		}

		private	void _pushButton()
		{
			playPageturnSE();

			// The handler unsubscribes before advancing, because the next step subscribes it again
			// to the hit mask item.
			push_button_.OnClick -= _pushButton;
			closeWindow();
			
			++step_;
			
			_setStep( step_ );
		}
	}
}
