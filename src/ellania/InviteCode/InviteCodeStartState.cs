/*
 * Resets the input screen. It hides the popup, clears the stored response, disables the decide
 * button, restores the invite code placeholder and sets the user's own code text, then finishes.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.InviteCode
{
	[ActionCategory("Menu")]
	public class InviteCodeStartState : FsmStateAction
	{
		public InviteCodeStartState()
		{

		}

		public override void OnEnter()
		{
			//	入力待ち状態へ移行
			Singleton< InviteCodeMain >.instance.popup_window.destroyPopup();
			// Cleared so that the popup state cannot show an old result; null maps to NONE.
			Singleton<InviteCodeMain>.instance.response_text = null;
			
			InviteCodeTop	code_top = Singleton< InviteCodeMain >.instance.invite_code_top;
			code_top.decide_button.setButtonEnable( false );
			code_top.resetInviteCode();
			code_top.setUserCode( "3hgQy4v" );
			
			Finish();
		}
	}
}
