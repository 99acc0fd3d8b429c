/*
 * Idle state of the relief screen: it shows the relief panel, slides in the back button, and waits
 * for either back input to send "Back". When fewer than five raid bosses are listed, each one with
 * friend_help_flag 0 is passed to relief_boss_item.setItem. OnExit removes both input handlers.
 */
using HutongGames.Utility;
using HutongGames.PlayMaker;
using UnityEngine;

namespace ellania.RaidBoss
{
	[ActionCategory("RaidBoss/Relief")]
	public class RaidReliefIdle : FsmStateAction
	{
		private RaidBossMain raid_main_ = null;

		public RaidReliefIdle()
		{}

		public override void OnEnter()
		{
			raid_main_ = Singleton<RaidBossMain>.instance;
			raid_main_.back_button.OnClick += _pushBackButton;
			raid_main_.android_back_key.back += _pushAndroidBackButton;
			raid_main_.back_button_move.setPoint(1);
			raid_main_.relief.SetActive(true);

			// 最大数の場合は生成しない
			if ( raid_main_.getRaidBossDataList().Count < 5 ) {

				// 抽出しておいたデータから救援要員のキャラクター表示を行う
				foreach(RaidBossData data in raid_main_.getRaidBossDataList()) {
					// Only bosses with flag 0 are shown; with two such entries, setItem is called
					// twice on the same item.
					if ( data.friend_help_flag == 0 ) {
						raid_main_.relief_boss_item.setItem(data);
					}
				}
			}
			raid_main_.setEnableWindowHitMask(false);
		}

		public override void OnExit()
		{
			raid_main_.back_button.OnClick -= _pushBackButton;
			raid_main_.android_back_key.back -= _pushAndroidBackButton;
		}

		private void _pushBackButton()
		{
			raid_main_.playSe("cancel");
			Fsm.Event("Back");
		}

		private void _pushAndroidBackButton()
		{
			raid_main_.playSe("cancel");
			Fsm.Event("Back");
		}
	}
}
