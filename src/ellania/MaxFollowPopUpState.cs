/*
 * Handles the follow prompt shown when a user is picked for following. The current and maximum
 * follow counts are snapshotted on entry, and they decide which of two popups appears. At the
 * limit, a scaled notice is shown and a screen touch fires "OK". Below it, the shared yes/no popup
 * fires "YES" or "NO", and back acts as "NO". Profile and character taps on the list still work
 * while either popup is up.
 */
namespace ellania
{
	namespace Friend
	{
		[HutongGames.PlayMaker.ActionCategory( "Friend" )]
		public class MaxFollowPopUpState :  HutongGames.PlayMaker.FsmStateAction
		{
			public ScaleAnimation maxfollow_popup_;

			public UnityEngine.TextMesh text_;

			/// <summary>
			/// Snapshot of the counts taken in OnEnter; _touchScreen compares these same values, so
			/// the two choices always agree.
			/// </summary>
			int l_max;
			int l_now;

			FriendMain friendmain_instance_;

			public MaxFollowPopUpState(){}

			public override void OnEnter()
			{
				friendmain_instance_ = Singleton<FriendMain>.instance;

				l_max = friendmain_instance_.max_follow_count;
				l_now = friendmain_instance_.now_follow_count;
				friendmain_instance_.event_listener.popYes		+= _popup_Yes;
				friendmain_instance_.event_listener.popNo		+= _popup_No;
				friendmain_instance_.event_listener.touchscreen += _touchScreen;
				friendmain_instance_.event_listener.pushProfill += _profill;
				friendmain_instance_.event_listener.goCharacter += _goCharacter;
				friendmain_instance_.android_back_key.back 	+= _popup_No;

				friendmain_instance_.block_collider.enabled = true;

				// For example, max 30 and now 30 shows the limit notice; now 29 shows the follow
				// confirmation.
				if( l_max <= l_now )
				{
					string message_ = friendmain_instance_.friend_popup.getPopupMessage( FriendPopup.PopupState.MaxFollowUser );
					text_.text = message_;

					maxfollow_popup_.play();
					// Hides the shared popup object so only the limit notice is visible.
					friendmain_instance_.popup_obj.SetActive( false );
				}
				else
				{
					string message_ = friendmain_instance_.friend_popup.getPopupMessage( FriendPopup.PopupState.UserFollow );
					friendmain_instance_.popup_text.text = message_;

					friendmain_instance_.popup_window.play();
				}
			}

			public override void OnExit()
			{
				//リスナーの登録を外す
				friendmain_instance_.event_listener.popYes		-= _popup_Yes;
				friendmain_instance_.event_listener.popNo		-= _popup_No;
				friendmain_instance_.event_listener.touchscreen -= _touchScreen;
				friendmain_instance_.event_listener.pushProfill -= _profill;
				friendmain_instance_.event_listener.goCharacter -= _goCharacter;
				friendmain_instance_.android_back_key.back 	-= _popup_No;
				// Both popups are reversed whichever one was shown.
				maxfollow_popup_.reverse();
				friendmain_instance_.popup_window.reverse();
			}

			public void _popup_Yes()
			{
				base.Fsm.Event( "YES" );
				friendmain_instance_.playSe( "select" );
			}

			public void _popup_No()
			{
				base.Fsm.Event( "NO" );
				friendmain_instance_.playSe( "cancel" );
			}

			/// <summary>
			/// Touch only closes the popup in the limit case; in the yes/no case it does nothing,
			/// so the player must answer the buttons.
			/// </summary>
			void _touchScreen()
			{
				if( l_max <= l_now )
				{
					base.Fsm.Event( "OK" );
					friendmain_instance_.playSe( "cancel" );
				}

				return;
			}
			
			/// <summary>
			/// Stores this user's id and the scroll value, so FriendMainState._checkParameter can
			/// reselect the user and reopen the prompt after returning.
			/// </summary>
			public void _goCharacter( FriendData in_data )
			{
				friendmain_instance_.select_data = in_data;
				FriendSwitchData data_ = GameSystem.scene_manager.getParameter() as FriendSwitchData;
				data_.prev_user_id_ = in_data.user_id;
				data_.scroll_value_ = friendmain_instance_.friend_list.scroll_area.Value;
				base.Fsm.Event( "Character" );
				friendmain_instance_.playSe( "select" );
			}

			void _profill( FriendData in_data )
			{
				friendmain_instance_.select_data = in_data;
				friendmain_instance_.select_friend_data._pushProfill( in_data );
				base.Fsm.Event( "Profill" );
				friendmain_instance_.playSe( "select" );
			}
		}
	}
}
