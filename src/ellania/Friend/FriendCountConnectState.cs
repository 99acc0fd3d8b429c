/*
 * On entry, shows the three friend-count sprites. On the first update, copies the follower count,
 * follow limit and follow count from the user data into them, then finishes.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Friend
{
	[ActionCategory("Friend")]
	public class FriendCountConnectState : FsmStateAction
	{
		public SpriteNumber follower_now;
		public SpriteNumber follow_max;
		public SpriteNumber follow_now;

		public override void OnEnter()
		{
			follower_now.gameObject.SetActive( true );
			follow_max.gameObject.SetActive( true );
			follow_now.gameObject.SetActive( true );
		}

		public override void OnUpdate()
		{
			follower_now.number = GameSystem.instance.game_data.user_data.follower_num;
			follow_max.number = GameSystem.instance.game_data.user_data.follow_max;
			follow_now.number = GameSystem.instance.game_data.user_data.follow_num;

			Finish();
		}
	}
}
