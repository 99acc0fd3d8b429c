/*
 * Sends a follow request for the user held in FriendMain.select_data and finishes the state when
 * the server answers with success.
 */
using ellania.State;

namespace ellania
{
	namespace Friend
	{
		[HutongGames.PlayMaker.ActionCategory( "Friend" )]
		public class FriendRegistConnection : ConnectionLauncherDesableState
		{
			public FriendRegistConnection(){}

			public override void OnEnter()
			{
				// Assumes select_data was set by the list state before this state was entered.
				int id_ = Singleton<FriendMain>.instance.select_data.user_id;
				_request( FollowRequest.Create( id_ ) );
			}

			protected override void _requestSuccess( ServerWebResponse in_response )
			{
				base.Finish();
			}
		}
	}
}
