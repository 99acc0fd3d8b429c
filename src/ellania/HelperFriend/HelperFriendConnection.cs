/*
 * Requests the helper list from the server and appends each returned FriendData to the
 * HelperFriendListController's list. It raises NoFriend when the list is empty, then lets the base
 * class finish the success handling.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.HelperFriend
{
	[HutongGames.PlayMaker.ActionCategory("HelperFriend")]
	public class HelperFriendConnection : ellania.State.ConnectionBaseState
	{
		private HelperFriendListController helper_friend_list_ctl_;
		
		public override void OnEnter()
		{
			helper_friend_list_ctl_ = Singleton<HelperFriendListController>.instance;
			_request(UserHelpRequest.Create(210001, 1));
		}
		
		protected override void _requestSuccess(ServerWebResponse in_response)
		{
			UserHelpResponse user_help_response = in_response as UserHelpResponse;

			if(user_help_response == null)
			{
				Debug.LogError("***** in_response is type not UserHelpResponse *****");
			}
			
			if(user_help_response.helper_list.Length <= 0)
			{
				// NoFriend fires, but processing goes on and the base success handler still runs.
				Fsm.Event("NoFriend");
			}
			
			// Appends without clearing, so entries from earlier calls stay in the list.
			foreach(FriendData friend_data in user_help_response.helper_list)
			{
				helper_friend_list_ctl_.helper_friend_data_list.Add(friend_data);
			}
			
			base._requestSuccess(in_response);
		}

		protected override void _requestFailure(ServerWebResponse in_response)
		{
			base._requestFailure(in_response);
		}
	}
}
