/*
 * Rebuilds a saved raid selection from raid_restoration_data: the spirit count, selected boss,
 * helper list and relief list. It then hides the boss list and shows the boss in the popup item.
 * The restoration type decides the layout and the event. Friend and relief keep the friend list at
 * position 0, and relief builds the relief list instead of the friend list. Party moves the friend
 * list to 700 and selects the saved helper. The event is sent at the end of OnEnter, after the
 * back button tween has started.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using ellania.State;

namespace ellania.RaidBoss
{
	[ActionCategory("RaidBoss")]
	public class RaidRestorationState: FsmStateAction 
	{
		string event_name_ = "RestorationFriend";
		public override void OnEnter()
		{
			var raid_boss = Singleton<RaidBossMain>.instance;
			raid_boss.select_spirit_num = raid_boss.raid_restoration_data.select_spirit_num_;
			raid_boss.setSelectRaidBossData(raid_boss.raid_restoration_data.select_raid_boss_data_);
			raid_boss.setHelperListData(raid_boss.raid_restoration_data.helper_data_list_);
			raid_boss.setReliefList(raid_boss.raid_restoration_data.relief_data_list_);
			
			raid_boss.raid_list_move.setPoint(2);
			raid_boss.raid_boss_list.gameObject.SetActive(false);
			raid_boss.popup_boss_item.setItem(raid_boss.raid_restoration_data.select_raid_boss_data_);
			

			switch(raid_boss.raid_restoration_data.type_)
			{
			case RaidRestorationData.RestorationType.kFriend:
				raid_boss.setFriendListPosition(0);
				raid_boss.friend_list_move.setPoint(1);
				event_name_ = "RestorationFriend";
				break;
				
			case RaidRestorationData.RestorationType.kRelief:
				raid_boss.setFriendListPosition(0);
				raid_boss.friend_list_move.setPoint(1);
				raid_boss.createReliefList(raid_boss.getReliefList());
				event_name_ = "RestorationRelief";
				break;
			
			case RaidRestorationData.RestorationType.kParty:
				raid_boss.setFriendListPosition(700);
				raid_boss.friend_list_move.setPoint(2);
				event_name_ = "RestorationParty";
                // The saved helper is matched by card id against the helper list, so
                // current_friend_data becomes the list's entry. If no card matches, no helper is
                // set.
                foreach (FriendData f in raid_boss.raid_restoration_data.helper_data_list_)
                {
                    if (raid_boss.raid_restoration_data.helper_data_.card.card_id == f.card.card_id)
                    {
                        raid_boss.friend_list.current_friend_data = f;
                        raid_boss.setHelperData(f);
                        break;
                    }
                }
				raid_boss.party.transform.parent.localPosition = new Vector3(0,0,-10);

				break;
			}

			if(raid_boss.raid_restoration_data.type_ != RaidRestorationData.RestorationType.kRelief)
			{
				raid_boss.createFriendList(raid_boss.getHelperListData());
			}

			iTween.MoveTo(Singleton<RaidBossMain>.instance.back_button.gameObject, new Vector3(-264, 398,280), 1);
			Fsm.Event(event_name_);
		}
	}
}
