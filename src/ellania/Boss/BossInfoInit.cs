/*
 * Restores the boss info screen from a scene parameter and starts its menu music, finishing in the
 * same frame. When the parameter is a BossSystemRecoveryData saved by this screen, it reloads the
 * battle data, ranking, quest id and friend list into BossInfoMain. If the party menu was open, it
 * also restores the selected friend. The recovery data is then kept on BossInfoMain and stamped
 * with this screen's scene name, so a later return can restore it again.
 */
using UnityEngine;
using ellania;
using HutongGames.PlayMaker;

namespace ellania.Boss
{
	[HutongGames.PlayMaker.ActionCategory("Boss")]
	public class BossInfoInit : ellania.State.ConnectionBaseState
	{
		public override void OnEnter()
		{
			object param =
				GameSystem.scene_manager.getParameter();

			// The GetType() comparison matches the exact type only, so an instance of a subclass
			// of the recovery data is not restored.
			if(param != null &&
			   param.GetType() == typeof(BossSystemRecoveryData))
			{
				BossSystemRecoveryData recovery_data = (BossSystemRecoveryData)param;
				if(recovery_data.scene_name_ == "BossSystemInfo")
				{
					// initialize takes an array while the recovery data holds an indexed
					// collection, so the entries are copied one by one in order.
					BossBattleRankingData[] ranking_array =
						new BossBattleRankingData[recovery_data.ranking_list_.Count];
					for(int i = 0; i < recovery_data.ranking_list_.Count; i++)
					{
						ranking_array[i] = recovery_data.ranking_list_[i];
					}

					Singleton<BossInfoMain>.instance.initialize(
						recovery_data.battle_data_,
						ranking_array,
						recovery_data.current_quest_id_);

					Singleton<BossInfoMain>.instance.friend_list.current_friend_data_list.Clear();
					foreach(FriendData friend_data in recovery_data.friend_list_)
					{
						Singleton<BossInfoMain>.instance.friend_list.current_friend_data_list.Add(friend_data);
					}
					Singleton<BossInfoMain>.instance.friend_list.gameObject.SetActive(true);
					// The old items are deleted before new ones are created, so the list shows
					// only the restored friends.
					Singleton<BossInfoMain>.instance.friend_list.deleteItemList();
					Singleton<BossInfoMain>.instance.friend_list.createItemList(
						Singleton<BossInfoMain>.instance.friend_list.current_friend_data_list);

					if(recovery_data.menu_name_ == "BossSystemInfoParty")
					{
					Singleton<BossInfoMain>.instance.setFriendData(recovery_data.friend_data_);
					}
				}
				Singleton<BossInfoMain>.instance.recovery_data = recovery_data;
				Singleton<BossInfoMain>.instance.recovery_data.scene_name_ = "BossSystemInfo";
			}

			// Checking first keeps the menu BGM from restarting when it is already playing.
			if(!Singleton<BossInfoMain>.instance.isPlayBgm("bgm_boss_menu"))
			{
				Singleton<BossInfoMain>.instance.stopBgm();
				Singleton<BossInfoMain>.instance.playBgm(BossInfoMain.BGM_ID.MENU);
			}

			Finish();
		}
	}
}
