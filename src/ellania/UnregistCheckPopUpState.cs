/*
 * Asks the player to confirm unfollowing the selected user in the shared yes/no popup. YES fires
 * "YES"; NO or the Android back key fires "NO". Profile and character taps on the list still work
 * while the popup is up. Handlers are added on entry and removed on exit, in matching sets.
 */
namespace ellania
{
	namespace Friend
	{
		[HutongGames.PlayMaker.ActionCategory( "Friend" )]
		public class UnregistCheckPopUpState :  HutongGames.PlayMaker.FsmStateAction
		{
			public ScaleAnimation maxfollow_popup_;

			public UnityEngine.TextMesh text_;

			FriendMain friendmain_instance_;

			public UnregistCheckPopUpState(){}

			public override void OnEnter()
			{
				friendmain_instance_ = Singleton<FriendMain>.instance;

				friendmain_instance_.event_listener.popYes   	+= this._popup_Yes;
				friendmain_instance_.event_listener.popNo    	+= this._popup_No;
				friendmain_instance_.event_listener.pushProfill += this._profill;
				friendmain_instance_.event_listener.goCharacter += this._goCharacter;
				friendmain_instance_.android_back_key.back 	+= this._popup_No;

				// Blocks the list behind the popup until the state exits.
				friendmain_instance_.block_collider.enabled = true;

				string in_message = friendmain_instance_.friend_popup.getPopupMessage( FriendPopup.PopupState.FollowUnregister );
				friendmain_instance_.popup_text.text = in_message;

				friendmain_instance_.popup_window.play();
			}

			public override void OnExit()
			{
				//リスナーの登録を外す
				friendmain_instance_.event_listener.popYes   	-= this._popup_Yes;
				friendmain_instance_.event_listener.popNo    	-= this._popup_No;
				friendmain_instance_.event_listener.pushProfill -= this._profill;
				friendmain_instance_.event_listener.goCharacter -= this._goCharacter;
				friendmain_instance_.android_back_key.back 	-= this._popup_No;
				// Both this popup and the shared popup window are reversed on exit.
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
			/// Saves this user's id and the scroll value. On return, FriendMainState fires
			/// "Unregist" for this user when the follow list is shown, reopening this confirmation.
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
