/*
 * Sends a follow request for the user found by the search. On success it copies the server's new
 * follow and follower counts into the global user data. On failure the search mask is faded back
 * to transparent after the base failure handling.
 */
using ellania.State;

namespace ellania
{
	namespace Friend
	{
		[HutongGames.PlayMaker.ActionCategory( "Friend" )]
		public class SearchFollowState :  ConnectionLauncherDesableState
		{
			public SearchFollowState(){}

			public override void OnEnter()
			{
				// Uses the result stored by SearchConectState.
				int id_ = Singleton<SearchSceneMain>.instance.search_data.user_id;
				_request( FollowRequest.Create( id_ ) );
			}

			protected override void _requestSuccess( ServerWebResponse in_response )
			{
				FollowResponse follow_response = in_response as FollowResponse;
				_setFollowData( follow_response );

				base._requestSuccess( in_response );
			}
			
			protected override void _requestFailure( ServerWebResponse in_response ) 
			{
				base._requestFailure( in_response );
				Singleton<SearchSceneMain>.instance.mask.FadeAlphaTo( 0f );
			}

			private void _setFollowData( FollowResponse in_follow_response )
			{
				UserData user_data = GameSystem.instance.game_data.user_data;
				user_data.follow_num   = in_follow_response.follow_num;
				user_data.follower_num = in_follow_response.follower_num;
				// Written back so the counts are kept even if UserData is a value type and
				// user_data is only a copy.
				GameSystem.instance.game_data.user_data = user_data;
			}
		}
	}
}
