/*
 * Shows the result popup after a follow or unfollow, updates the follow counters, and waits for a
 * screen tap or the Android back key, either of which raises the FSM event "OK". OnEnter
 * subscribes the tap handler to both sources and OnExit removes it again, so repeated entries do
 * not stack handlers.
 */
using UnityEngine;

namespace ellania.Friend
{
	[HutongGames.PlayMaker.ActionCategoryAttribute("Friend")]
	public class EndPopUpState : HutongGames.PlayMaker.FsmStateAction
	{
		public ScaleAnimation end_popup_;
		public TextMesh text_;
		
		FriendMain friendmain_instance_;
		
		public override void OnEnter ()
		{
			friendmain_instance_ = Singleton<FriendMain>.instance;
			friendmain_instance_.event_listener.touchscreen += this._touchScreen;
			
			friendmain_instance_.block_collider.enabled = true;
			
			friendmain_instance_.android_back_key.back += this._touchScreen;
				
			string text = string.Empty;
			// On the follow list the action was an unregister, so only the user's follow count
			// drops; otherwise both the scene's and the user's counts rise by one.
			if ( Singleton<FriendMain>.instance.list_type == ListType.kFollow )
			{
				text = friendmain_instance_.friend_popup.getPopupMessage(FriendPopup.PopupState.EndRegist);
				text_.text = text;
				GameSystem.instance.game_data.user_data.follow_num--;
			}
			else
			{
				text = friendmain_instance_.friend_popup.getPopupMessage(FriendPopup.PopupState.EndSucsess);
				text_.text = text;
				friendmain_instance_.now_follow_count ++;
				GameSystem.instance.game_data.user_data.follow_num ++;
			}
			end_popup_.play();
		}
		
		public override void OnExit ()
		{
			friendmain_instance_.event_listener.touchscreen -= this._touchScreen;
			
			friendmain_instance_.android_back_key.back -= this._touchScreen;
			
			// Clears the list items on leaving, so a following state must rebuild the list.
			friendmain_instance_.friend_list.deleteItemList();
			
			end_popup_.reverse();
		}
		
		private void _touchScreen()
		{
			Fsm.Event("OK");
			friendmain_instance_.playSe("select");
		}
	}
}
