/*
 * Selects which friend list to show from the last list type stored on FriendSwitchData, sets
 * FriendMain.list_type to match, and fires "Follow" or "Follower". Any other value only logs an
 * error. The saved sort type is loaded and the action finishes in every case.
 */
using ellania.State;

namespace ellania
{
	namespace Friend
	{
		[HutongGames.PlayMaker.ActionCategory( "Friend" )]
		public class FriendStartState :  HutongGames.PlayMaker.FsmStateAction
		{
			private static ListType preve_type_;

			public FriendStartState(){}

			public override void OnEnter()
			{
				FriendSwitchData data_ = GameSystem.scene_manager.getParameter() as FriendSwitchData;

				if( FriendSwitchData.preve_type_ == ListType.kFollow )
				{
					Singleton<FriendMain>.instance.list_type = ListType.kFollow;
					base.Fsm.Event( "Follow" );
				}
				else if( FriendSwitchData.preve_type_ == ListType.kFollower )
				{
					Singleton<FriendMain>.instance.list_type = ListType.kFollower;
					base.Fsm.Event( "Follower" );
				}
				else
				{
					UnityEngine.Debug.LogError( "FriendSwich Data Error = " + data_.page_name );
				}
				
				// Runs on all three branches, after the event has been fired.
				Singleton<FriendMain>.instance.loadSortType();

				base.Finish();
			}
		}
	} 
}
