/*
 * Loads the player's follow list from the server into FriendMain. It shows the follow counter with
 * the maximum first and the current count once the reply arrives. An empty result fires "Single";
 * otherwise the state finishes.
 */
using ellania.State;

namespace ellania
{
	namespace Friend
	{
		[HutongGames.PlayMaker.ActionCategory( "Friend" )]
		public class GetFollowListConnection : ConnectionLauncherDesableState
		{
			public int total_object_;

			public UnityEngine.GameObject counter_object;

			public SpriteNumber follow_max;
			public SpriteNumber follow_now;

			FriendMain friend_instance_;

			public GetFollowListConnection(){}

			public override void OnEnter()
			{
				friend_instance_ = Singleton<FriendMain>.instance;
				follow_max.number = friend_instance_.max_follow_count;

				counter_object.SetActive( true );

				_request( FollowListRequest.Create() );
			}

			protected override void _requestSuccess( ServerWebResponse in_response )
			{
				FollowListResponse response_ = in_response as FollowListResponse;

				// Entries are appended to l_friend_list, which is not cleared here, so the count
				// and rows include whatever the list already held.
				foreach( FriendData base_ in response_.follow_list )
				{
				 	friend_instance_.l_friend_list.Add( base_ );
				}

				follow_now.number = friend_instance_.l_friend_list.Count;

				friend_instance_.friend_list.createItemList( friend_instance_.l_friend_list );

				// For example, zero entries fires "Single"; one or more calls Finish.
				if( follow_now.number <= 0 )
				{
					base.Fsm.Event( "Single" );
				}
				else
				{
					base.Finish();
				}
			}
		}
	}
}
