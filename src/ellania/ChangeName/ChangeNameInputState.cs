/*
 * Opens the app's on-screen keyboard for whichever field ChangeNameMain marked as current, name or
 * profile, and applies the typed text to ChangeNameTop when the keyboard reports a result. The
 * guard collider and keyboard component are switched on for the state's duration and off again in
 * OnExit. Each result has its line breaks stripped and is dropped if the keyboard's space check
 * fails; a profile is then clipped to 24 characters and broken after 12 before display, and the
 * state finishes in every case.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace ellania.ChangeName {
[ActionCategory("Menu")]
public class ChangeNameInputState : FsmStateAction
{
	private ChangeNameMain					change_name_main_ = null;
	private ChangeNameTop					change_name_top_ = null;
	private AppTouchScreenKeyboardInfo		key_board_info_ = null;

	public override void OnEnter()
	{
		change_name_main_ = Singleton<ChangeNameMain>.instance;
		change_name_main_.guard_collider.SetActive(true);

		change_name_top_ = change_name_main_.change_name_top;
		key_board_info_ = new AppTouchScreenKeyboardInfo();

		switch( change_name_main_.current_input_type ) {
		case ChangeNameMain.inputType.Name:
			key_board_info_.multiline = false;
			key_board_info_.debug_message_ = change_name_main_.debug_name;
			key_board_info_.init_message_ = change_name_main_.change_name_top.user_name_mesh.text;
			key_board_info_.message_max_ = 10;
			break;
		case ChangeNameMain.inputType.Profile:
			key_board_info_.multiline = true;

			// The debug text gets the same display break as the profile, so a 20-character string
			// becomes 12 characters, a newline and 8.
			if(change_name_main_.debug_profile.Length > 12)
			{
				key_board_info_.debug_message_ = change_name_main_.debug_profile.Insert(12, "\n");
			}
			else
			{
				key_board_info_.debug_message_ = change_name_main_.debug_profile;
			}

			key_board_info_.init_message_ = change_name_main_.change_name_top.user_profile_mesh.text;
			key_board_info_.message_max_ = 24;
			break;
		}

		key_board_info_.delegate_result += _inputResult;

		change_name_main_.key_board.stertKeyboard( key_board_info_ );

		change_name_main_.key_board.enabled = true;
	}

	public override void OnExit()
	{
		change_name_main_.guard_collider.SetActive(false);
		key_board_info_ = null;

		change_name_main_.key_board.enabled = false;
	}

	private void _inputResult( string in_text )
	{
		// Detaches first so a later result from this keyboard info does not run the handler again,
		// including when the text is rejected.
		key_board_info_.delegate_result -= _inputResult;
		
		//! 改行コードカット
		in_text = _cutBreakCode( in_text );
		
		//! ワードチェック
		if (!change_name_main_.key_board.checkSpace(in_text)) {
			Finish();
			return;
		}
		
		//! 適用
		switch( change_name_main_.current_input_type ) {
		case ChangeNameMain.inputType.Name:
			change_name_top_.setName( in_text );
			break;
		case ChangeNameMain.inputType.Profile:

			// Clipping happens after break removal: a 30-character entry keeps its first 24
			// characters and shows as two lines of 12.
			in_text = change_name_main_.clipString(in_text, 24);
			if (in_text.Length > 12)
			{
				in_text = in_text.Insert(12, "\n");
			}

			change_name_top_.setProfile( in_text );
			break;
		}
		//! 終了
		Finish();
	}
	private string _cutBreakCode( string in_text )
	{
		//! 改行コードあったらカット
		if( in_text.IndexOf("\n") >= 0 ) {
			in_text = in_text.Replace( "\n", string.Empty );
		}

		return in_text;
	}
}
}
