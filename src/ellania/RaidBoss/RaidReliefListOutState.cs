/*
 * Slides the friend list out and, once the movement ends, moves it aside, hides it, and resets the
 * mover to point 0. The state finishes only after friend_list_move reports that it has ended.
 */
using HutongGames.Utility;
using HutongGames.PlayMaker;

namespace ellania.RaidBoss
{
	[ActionCategory("RaidBoss/Relief")]
	public class RaidReliefListOutState : FsmStateAction
	{
		private RaidBossMain raid_boss_ = null;

		public RaidReliefListOutState()
		{}

		public override void OnEnter()
		{
			raid_boss_ = Singleton<RaidBossMain>.instance;
			raid_boss_.friend_list_move.setPoint(2);
		}

		public override void OnUpdate()
		{
			if ( raid_boss_.friend_list_move.isEnd() )
			{
				raid_boss_.friend_list.transform.parent.localPosition = new UnityEngine.Vector3(700, 0, -10);
				raid_boss_.friend_list.gameObject.SetActive(false);
				raid_boss_.friend_list_move.setPoint(0);
				Finish();
			}
		}
	}
}
