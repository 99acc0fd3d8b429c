/*
 * Maps the response text stored on InviteCodeMain to a popup condition and shows the matching
 * popup. Results "1" and "3" also clear the entered code, and the popup is destroyed on exit. Any
 * other text, including null, keeps NONE, which the popup window shows as the error text along
 * with a warning.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.InviteCode
{
	[ActionCategory("Menu")]
	public class InviteCodePopupState : FsmStateAction
	{
		public InviteCodePopupState()
		{

		}

		public override void OnEnter()
		{
			PopupCondition	condition = PopupCondition.NONE;
			string			response_text = Singleton< InviteCodeMain >.instance.response_text;
			InviteCodeTop	code_top = Singleton< InviteCodeMain >.instance.invite_code_top;

			//1：インバイトコードによるログイン日数が増えた場合
			if( response_text == "1" )
			{
				condition = PopupCondition.GETNOW;
				code_top.resetInviteCode();
			}

			//2：ログイン失敗（入力したインバイトコードが存在しない、入力失敗した上限、
			//ログイン日数を含むインバイトコードの場合）
			else if( response_text == "2" )
			{
				condition = PopupCondition.ERROR;
			}
			//3：ユーザーが全ての誘導済みで新規ユーザーが見つからない場合
			else if( response_text == "3" )
			{
				condition = PopupCondition.COMPLETED;
				code_top.resetInviteCode();
			}

			Singleton< InviteCodeMain >.instance.popup_window.createPopup( condition );
		}
		
		public override void OnExit()
		{
			Singleton< InviteCodeMain >.instance.popup_window.destroyPopup();
		}
	}
}
