/*
 * Disables the window hit mask while the spirit recover popup state runs; OnEnter and OnExit both
 * pass false.
 */
using HutongGames.Utility;
using HutongGames.PlayMaker;

namespace ellania.RaidBoss
{
	[ActionCategory("RaidBoss/Recover")]
	public class SpiritRecoverPopupState : FsmStateAction
	{
		private RaidBossMain raid_boss_ = null;

		public SpiritRecoverPopupState()
		{}

		public override void OnEnter()
		{
			raid_boss_ = Singleton<RaidBossMain>.instance;
			raid_boss_.setEnableWindowHitMask(false);
		}

		public override void OnExit()
		{
			raid_boss_.setEnableWindowHitMask(false);
		}
	}
}
