/*
 * Sends a friend search request for the ID typed on the search screen. Input is blocked with the
 * block collider while the request runs. On success the found friend is stored in
 * SearchSceneMain.search_data. Success and failure both re-enable input before passing control to
 * the base handlers.
 */
using ellania.State;

namespace ellania
{
	namespace Friend
	{
		[HutongGames.PlayMaker.ActionCategory( "Friend" )]
		public class SearchConectState :  ConnectionLauncherDesableState
		{
			public SearchConectState(){}

			public override void OnEnter()
			{
				Singleton<SearchSceneMain>.instance.block_collider.enabled = true;

				string search_id = Singleton<SearchSceneMain>.instance.search_id_top.input_id.input_search_id_;

				// The typed text is converted to a number with int.Parse and sent as the search
				// key.
				int prev_search_id = int.Parse( search_id );

				_request( FriendSearchRequest.Create(  prev_search_id ) );
			}

			protected override void _requestSuccess( ServerWebResponse in_response )
			{
				FriendSearchResponse response_ = in_response as FriendSearchResponse;
				Singleton<SearchSceneMain>.instance.search_data = response_.friend;
				Singleton<SearchSceneMain>.instance.block_collider.enabled = false;

				base._requestSuccess( in_response );
			}

			protected override void _requestFailure( ServerWebResponse in_response ) 
			{
				Singleton<SearchSceneMain>.instance.block_collider.enabled = false;
				base._requestFailure( in_response );
			}
		}
	}
}
