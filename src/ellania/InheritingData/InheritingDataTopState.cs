/*
 * A PlayMaker state for the password screen of data inheritance. On entry it hooks the Android
 * back key, enables the copy button collider and the screen's buttons, then reads both password
 * fields to decide which field opens next or which popup to raise. On exit it unhooks the back key
 * and disables the buttons, both password areas, the decision button and the copy collider. The
 * back key is passed on to InheritingDataMain by sending it a "_back" message.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.InheritingData
{
	[ActionCategory("Menu")]
	public class InheritingDataTopState : FsmStateAction
    {
		private InheritingDataMain		inheriting_data_main_ = null;
		private InheritingDataTop		inheriting_top_ = null;

		public InheritingDataTopState()
		{

		}
		
		public override void OnEnter()
		{
			inheriting_data_main_ = Singleton<InheritingDataMain>.instance;
			inheriting_data_main_.android_back_key.back += _back;
			inheriting_data_main_.copy_button_collider.enabled = true;

			inheriting_top_ = Singleton<InheritingDataMain>.instance.inheriting_top;
			inheriting_top_.setButtonEnables( true );

			string		first_password	= inheriting_top_.first_password_area.password_text;
			string		second_password	= inheriting_top_.second_password_area.password_text;

			// A non-empty confirmation field is compared with the first field; otherwise the first
			// field's length decides the next step.
			if(0 < second_password.Length)	//	確認用が入力中の場合
			{
				if(first_password != second_password)	//	設定と一致しない場合
				{
					// On a mismatch the FSM moves to the popup with NoMatchError, and the
					// confirmation field's text is reset to empty.
					Fsm.Event	( "PopUp" );
					Singleton< InheritingDataMain >.instance.display_popup_state = PopupState.NoMatchError;
					inheriting_top_.second_password_area.setPasswordAreaData( true, string.Empty, false );
				}
				else	//	合致した場合
				{
					// When both entries match, the password is stored and the decision button
					// becomes enabled.
					inheriting_top_.password_data.password	= first_password;

					inheriting_top_.second_password_area.setPasswordAreaEnable( true );
					inheriting_top_.setDecisionButtonEnable( true );
				}
			}
			else	//	確認用の入力がない場合
			{
				int		password_size = first_password.Length;

				if(0 < password_size)	//	入力済の場合
				{
					// Lengths outside 6 to 12 inclusive raise MismatchCount: 5 fails, 6 and 12
					// pass, 13 fails. The first field then shows the range hint and the
					// confirmation field is reset.
					if((6 > password_size) || (12 < password_size))	//	指定範囲外の場合
					{
						Fsm.Event	( "PopUp" );
						Singleton< InheritingDataMain >.instance.display_popup_state = PopupState.MismatchCount;
						inheriting_top_.first_password_area.setPasswordAreaData( true, "6文字以上12文字以内", false );
						inheriting_top_.second_password_area.setPasswordAreaData( false, string.Empty, false );
					}
					else	//	指定範囲内の場合
					{
						// A valid length opens the confirmation field, but the decision button
						// stays off until the two entries match.
						inheriting_top_.second_password_area.setPasswordAreaData( true, string.Empty, false );
						inheriting_top_.setDecisionButtonEnable( false );
					}
				}
				else	//	入力なしの場合
				{
					// With nothing typed, a password already configured is shown by a re-entry
					// hint in the first field.
					if(true == Singleton< InheritingDataMain >.instance.password_configured_flg)	//	設定済みの場合
					{
						inheriting_top_.first_password_area.setPasswordAreaData( true, "設定済(タッチで再入力)", false );
					}
				}
			}
		}

		public override void OnExit()
		{
			// This pairs with the += in OnEnter, so entering the state again does not stack
			// handlers.
			inheriting_data_main_.android_back_key.back -= _back;

			inheriting_top_.setButtonEnables( false );
			inheriting_top_.first_password_area.setPasswordAreaEnable( false );
			inheriting_top_.second_password_area.setPasswordAreaEnable( false );
			inheriting_top_.setDecisionButtonEnable( false );

			inheriting_data_main_.copy_button_collider.enabled = false;
		}

		private void _back()
		{
			inheriting_data_main_.SendMessage("_back");
		}
	}
}
