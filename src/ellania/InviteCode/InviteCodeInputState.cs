/*
 * Opens the on-screen keyboard with the stored invite code and polls it each frame. When the user
 * is done, it stores a non-empty entry or restores the placeholder, then finishes.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.InviteCode
{
	[ActionCategory("Menu")]
	public class InviteCodeInputState : FsmStateAction
	{
		TouchScreenKeyboard	keyboard_;
		InviteCodeTop		invite_code_top_ = null;
		public InviteCodeInputState()
		{

		}

		public override void OnEnter()
		{
			invite_code_top_ = Singleton<InviteCodeMain>.instance.invite_code_top;
			keyboard_ = TouchScreenKeyboard.Open(invite_code_top_.code_data.input_code, TouchScreenKeyboardType.Default);
		}
		
		public override void OnUpdate()
		{
			if( keyboard_.done ) 
			{
				// Null or empty text resets the display and leaves the decide button disabled.
				if( !string.IsNullOrEmpty(keyboard_.text) )
				{
					invite_code_top_.setInviteCode( keyboard_.text, true );
				}
				else
				{
					invite_code_top_.resetInviteCode();
				}
				
				Finish();
			}
		}
	}
}
