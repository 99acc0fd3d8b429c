/*
 * Loads the player's follower list from the server into FriendMain, shows the resulting count, and
 * builds the list rows. An empty result fires "Single"; otherwise the state finishes.
 */
using ellania.State;

namespace ellania
{
	namespace Friend
	{
		[HutongGames.PlayMaker.ActionCategory( "Friend" )]
		public class GetFollowerListConnection : ConnectionLauncherDesableState
		{
			public int total_object_;

			public UnityEngine.GameObject follower_count_object;

			public SpriteNumber follower_count_text_;

			FriendMain friend_instance_;

			public GetFollowerListConnection(){}

			public override void OnEnter()
			{
				friend_instance_ = Singleton<FriendMain>.instance;

				follower_count_object.SetActive( true );

				// The request is given the follower count stored in the local user data.
				_request( FollowerListRequest.Create( GameSystem.instance.game_data.user_data.follower_num ) );
			}

			protected override void _requestSuccess( ServerWebResponse in_response )
			{
				FollowerListResponse response_ = in_response as FollowerListResponse;

				// Appends to l_friend_list without clearing it, so the shown count is the list's
				// total after the append.
				foreach( FriendData base_ in response_.follower_list )
				{
				 	friend_instance_.l_friend_list.Add( base_ );
				}

				follower_count_text_.number =  friend_instance_.l_friend_list.Count;

				friend_instance_.friend_list.createItemList( friend_instance_.l_friend_list );

				if( follower_count_text_.number <= 0 )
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
