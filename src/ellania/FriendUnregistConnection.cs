/*
 * Sends an unfollow request for the user in FriendMain.select_data. On success it clears the
 * displayed rows and then finishes the state.
 */
using ellania.State;

namespace ellania
{
	namespace Friend
	{
		[HutongGames.PlayMaker.ActionCategory( "Friend" )]
		public class FriendUnregistConnection : ConnectionLauncherDesableState
		{
			public FriendUnregistConnection(){}

			public override void OnEnter()
			{
				int i = Singleton<FriendMain>.instance.select_data.user_id;
				_request( FollowReleaseRequest.Create( i ) );
			}

			protected override void _requestSuccess( ServerWebResponse in_response )
			{
				// Rows are cleared before Finish, so the next state starts from an empty list.
				Singleton<FriendMain>.instance.friend_list.deleteItemList();

				base.Finish();
			}
		}
	}
}
