/*
 * Checks the entered search ID against the player's own friend code. A match fires "Error"; any
 * other ID finishes the action.
 */
namespace ellania
{
	namespace Friend
	{
		[HutongGames.PlayMaker.ActionCategory( "Friend" )]
		public class SearchIDCheckState :  HutongGames.PlayMaker.FsmStateAction
		{
			public SearchIDCheckState(){}

			public override void OnEnter()
			{
				int search_id = Singleton<SearchSceneMain>.instance.search_id_top.search_id;
				int user_id   = GameSystem.instance.game_data.user_data.friend_code;

				if( search_id == user_id )
				{
					base.Fsm.Event( "Error" );
					// The early return skips Finish, so only the "Error" transition happens.
					return;
				}

				base.Finish();
			}
		}
	}
}
