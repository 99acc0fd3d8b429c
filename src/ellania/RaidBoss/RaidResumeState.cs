/*
 * Resumes a saved raid selection in the same way as RaidRestorationState, with three differences.
 * The selected boss is taken by id from the current boss list items rather than from the saved
 * copy. Title panels are shown for the friend and party layouts. The party layout moves the friend
 * list to -700 and brings in the party view. The state ends by sending "RestorationFriend",
 * "RestorationRelief" or "RestorationParty".
 */
using UnityEngine;
using HutongGames.PlayMaker;
using ellania.State;

namespace ellania.RaidBoss
{
	[ActionCategory("RaidBoss")]
	public class RaidResumeState: FsmStateAction 
	{
		string event_name_ = "RestorationFriend";
		public override void OnEnter()
		{
			var raid_boss = Singleton<RaidBossMain>.instance;
			raid_boss.select_spirit_num = raid_boss.raid_restoration_data.select_spirit_num_;
			// If no item in the list has the saved id, the selected boss is left unchanged.
			// popup_boss_item below still shows the saved copy.
			foreach(var raid in raid_boss.raid_boss_list.item_list)
			{
				if(raid.raid_boss_id == raid_boss.raid_restoration_data.select_raid_boss_data_.raid_boss_id)
				{
					raid_boss.setSelectRaidBossData(raid);
					break;
				}
			}
			
			raid_boss.setHelperListData(raid_boss.raid_restoration_data.helper_data_list_);
			raid_boss.setReliefList(raid_boss.raid_restoration_data.relief_data_list_);
			
			raid_boss.raid_list_move.setPoint(2);
			raid_boss.raid_boss_list.gameObject.SetActive(false);
			raid_boss.popup_boss_item.setItem(raid_boss.raid_restoration_data.select_raid_boss_data_);
			

			switch(raid_boss.raid_restoration_data.type_)
			{
			case RaidRestorationData.RestorationType.kFriend:
				raid_boss.friend_list_move.setPoint(1);
				raid_boss.setFriendListPosition(0);
				event_name_ = "RestorationFriend";
				raid_boss.inTitlePanel("map_guest_title");
				break;
				
			case RaidRestorationData.RestorationType.kRelief:
				raid_boss.friend_list_move.setPoint(1);
				raid_boss.setFriendListPosition(0);
				event_name_ = "RestorationRelief";
				break;
			
			case RaidRestorationData.RestorationType.kParty:
				raid_boss.inTitlePanel("map_armory_title");
				raid_boss.friend_list_move.setPoint(2);
				raid_boss.setFriendListPosition(-700);
				event_name_ = "RestorationParty";
				// Unlike the restoration state, the saved helper is used directly, without
				// matching it against the helper list.
				raid_boss.friend_list.current_friend_data = raid_boss.raid_restoration_data.helper_data_;
				raid_boss.setHelperData(raid_boss.friend_list.current_friend_data);
				raid_boss.party_move.setPoint(1);
				raid_boss.party.transform.parent.localPosition = new Vector3(0,0,-10);
				break;
			}

			if(raid_boss.raid_restoration_data.type_ == RaidRestorationData.RestorationType.kRelief)
			{
				raid_boss.createReliefList(raid_boss.getReliefList());
			}else
			{
				raid_boss.createFriendList(raid_boss.getHelperListData());
			}
			raid_boss.back_button_move.setPoint(1);

			Fsm.Event(event_name_);
		}
	}
}
