/*
 * PlayMaker actions in the "Tutorial" category that handle name entry and tutorial popups.
 * TutorialInputNameConnection sends a rename request with the entered name and a fixed title, and
 * it finishes the action only when the request succeeds. TutorialInputNameEndState then loads the
 * Home scene with data that marks the name as entered. TutorialPopupState opens a popup of type
 * pop_type_ only when TutorialController says one is due for tutorial_scene_; otherwise it sends
 * "EndTutorial". The popup state finishes once the window closes, and OnExit undoes its setup.
 */
using UnityEngine;
using HutongGames.PlayMaker;

using ellania.State;
using ellania.Tutorial;

namespace ellania.Tutorial
{
	[ActionCategory("Tutorial")]
	public class TutorialInputNameConnection : 	ConnectionBaseState
	{
		public override void OnEnter()
		{
			string name   = Singleton< TutorialInputNameMain >.instance.input_name;
			string title = "よろしくお願いします！";
			
			_request( UserRenameRequest.Create( name, title ) );
		}
		
		protected override void _requestSuccess( ServerWebResponse in_response )
		{
			Finish();
		}
		
		/// <summary>
		/// Only the base handling runs here and Finish is not called, so a failed request does not
		/// advance the FSM.
		/// </summary>
		protected override void _requestFailure( ServerWebResponse in_response )
		{
			base._requestFailure( in_response );
		}
	}

	[ActionCategory("Tutorial")]
	public class TutorialInputNameEndState : FsmStateAction
	{
			
		public override void OnEnter()
		{
			InputTutorialData data = new InputTutorialData();
			
			data.is_input_name = true;
			
			TutorialController.setScene( "Home" , data );
		}
	}

	[ActionCategory("Tutorial")]
	public class TutorialPopupState : FsmStateAction
	{
		TutorialPopupWindow  tutorial_popup_window_;
		AndroidBackKey       android_back_key_;
		const string END_TUTORIAL_EVENT = "EndTutorial";

		public TutorialPopupWindow.PopType pop_type_ = TutorialPopupWindow.PopType.Home;	
		public TutorialScene tutorial_scene_ = TutorialScene.Awakening;

		public override void OnEnter()
		{
			// OnEnter, OnUpdate and OnExit each repeat this check. The window and back-key fields
			// are set only in this branch, so teardown relies on the check giving the same answer
			// each time.
			if ( TutorialController.isTutorialPopup( tutorial_scene_ ) )
			{
				TutorialController.createTutorialObject( TutorialSequence.End, null );
				TutorialController.getHitMaskObject().SetActive( true );
				
				var win_object = TutorialController.getPopupWindowObject();
				tutorial_popup_window_ = win_object.GetComponent< TutorialPopupWindow >();
				win_object.SetActive( true );
				
				android_back_key_ = win_object.GetComponent< AndroidBackKey >();
				// This subscription is removed in OnExit. The handler forwards the back key to the
				// popup window as a "_push" message.
				android_back_key_.back += _androidBackButton;
				
				tutorial_popup_window_.open( pop_type_ );
			}
			else
			{
				Fsm.Event( END_TUTORIAL_EVENT );
			}
		}

		public override void OnUpdate()
		{
			if ( 
				TutorialController.isTutorialPopup( tutorial_scene_ ) &&
				tutorial_popup_window_.isClose() 
			)
			Finish();
		}

		public override void OnExit()
		{
			if ( TutorialController.isTutorialPopup( tutorial_scene_ ) )
			{
				android_back_key_.back -= _androidBackButton;
		
				// The controller is finished before the hit mask is hidden and the tutorial object
				// is destroyed.
				TutorialController.finish();
				TutorialController.getHitMaskObject().SetActive( false );
				
				TutorialController.destroyTutorialObject();
			}
		}

		private	void _androidBackButton(){ tutorial_popup_window_.SendMessage( "_push" ); }
	}
}
