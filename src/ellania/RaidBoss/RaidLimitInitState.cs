/*
 * Entry state of the raid limit flow: it reads the scene parameter as a RaidEventInfo and routes
 * by its limit. It finishes when there is no usable parameter, when limit_select is already set
 * (not -1), or when limit_type is 0. For academy or gender limits with more than one choice it
 * sends "Academy" or "Gender". Otherwise it takes the first limit_list entry as limit_select and
 * sends "Only".
 */
using HutongGames.Utility;
using HutongGames.PlayMaker;
using UnityEngine;

namespace ellania.RaidBoss
{
	[ActionCategory("RaidBoss/Limit")]
	public class RaidLimitInitState : FsmStateAction
	{
		public RaidLimitInitState()
		{}

		public override void OnEnter()
		{
			RaidBossMain main = Singleton<RaidBossMain>.instance;
			main.inTitlePanel("raid_title_top");
			object parameter = GameSystem.scene_manager.getParameter();

			// null チェック
			if ( parameter == null ) { Finish(); return; }
			// The check is for the exact type, so a subclass of RaidEventInfo also just finishes.
			if ( parameter.GetType() != typeof(RaidEventInfo) ) { Finish(); return; }

			// 引数の変換
			RaidEventInfo info = parameter as RaidEventInfo;
			main.raid_event_data.event_info = info;

			// 設定済みの場合
			if ( main.raid_event_data.event_info.limit_select != -1 )
			{
				Finish(); return;
			}

			main.limit_type = info.limit_type;

			switch ( main.limit_type )
			{
				case 0:
					Finish();
					return;

				case (int)RaidBossLimitWindow.LimitType.kDestinationAcademy:

					if ( isSelectTypeNumOneOver(main.raid_event_data.event_info.limit_list) )
					{
						Fsm.Event("Academy");
						return;
					}
					break;

				case (int)RaidBossLimitWindow.LimitType.kSelectCharaGender:

					if ( isSelectTypeNumOneOver(main.raid_event_data.event_info.limit_list) )
					{
						Fsm.Event("Gender");
						return;
					}
					break;
			}

			// Reached for any other limit_type, or for academy or gender with a single entry; for
			// example, limit_list {3} gives limit_select 3. An empty limit_list throws
			// IndexOutOfRangeException here.
			main.limit_select = info.limit_list[0];
			Fsm.Event("Only");
		}

		private bool isSelectTypeNumOneOver(int[] limit_list)
		{
			// True only when there are two or more entries.
			return ( limit_list.Length > 1 );
		}
	}
}
