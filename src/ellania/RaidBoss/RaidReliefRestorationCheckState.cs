/*
 * Fills the relief boss item from the raid boss data, then checks whether the scene was entered
 * with a RaidRestorationData parameter. With such a parameter, it clears the scene parameter,
 * shows the title panel and sends "Restoration"; otherwise it finishes.
 */
using HutongGames.Utility;
using HutongGames.PlayMaker;
using UnityEngine;

namespace ellania.RaidBoss
{
	[ActionCategory("RaidBoss/Relief")]
	public class RaidReliefRestorationCheckState : FsmStateAction
	{
		public RaidReliefRestorationCheckState()
		{}

		public override void OnEnter()
		{
			object parameter = GameSystem.scene_manager.getParameter();
			RaidBossMain main = Singleton<RaidBossMain>.instance;

			// 抽出しておいたデータから救援要員のキャラクター表示を行う
			foreach(RaidBossData data in main.getRaidBossDataList()) {
				if ( data.friend_help_flag == 0 ) {
					main.relief_boss_item.setItem(data);
				}
			}

			// null チェック
			if ( parameter == null ) { Finish(); return; }
			if ( parameter.GetType() != typeof(RaidRestorationData) ) { Finish(); return; }

			GameSystem.scene_manager.setParamater(null);
			main.inTitlePanel("raid_title_top");
			Fsm.Event("Restoration");
		}
	}
}
