/*
 * Opens the information popup for the selected raid boss, with a one-spirit button and a
 * three-spirit button, and lists the boss's helpers by name. While the popup is open, the boss
 * list is hidden and its items are disabled. The back button and the Android back key both go to
 * _backButton. Each spirit button checks whether the player has enough spirit and then sets
 * event_name, which is inherited from RaidPopUpStateBase, to "FriendSelect" or "NotEnough".
 */
using System.Collections.Generic;

using UnityEngine;

using HutongGames.PlayMaker;

namespace ellania.RaidBoss
{
	[ActionCategory("RaidBoss")]
	public class RaidBossPopUpState : RaidPopUpStateBase
	{
		RaidBossMain raid_main_ = null;
		public override void OnEnter()
		{
			raid_main_ = Singleton<RaidBossMain>.instance;
			raid_main_.back_button_move.setPoint(1);
			raid_main_.inTitlePanel("raid_title_top");
			raid_main_.setEnableWindowHitMask(false);
			raid_main_.getHelperListData().Clear();
			raid_main_.raid_boss_list.gameObject.SetActive(false);
			var window_button_list = new List<KeyValuePair<RaidPopUpWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();
			window_button_list.Add(new KeyValuePair<RaidPopUpWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(RaidPopUpWindow.ButtonType.ONESPIRIT, _pushSpritOne));
			window_button_list.Add(new KeyValuePair<RaidPopUpWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(RaidPopUpWindow.ButtonType.THREESPIRIT, _pushSpritThree));

			raid_main_.popup_window.Open(RaidPopUpWindow.PopUpWindowType.eRaidBossInfomation, string.Empty, window_button_list, false);
			raid_main_.popup_boss_item.setItem(raid_main_.getSelectRaidBossData());
			var r = raid_main_.getSelectRaidBossData();

			// Every row is blanked first, so names from an earlier boss do not stay on screen when
			// this boss has fewer helpers.
			foreach(var text in raid_main_.raid_info_participant_list)
			{
				text.text = string.Empty;
			}
			// Helpers fill the rows in list order, one row each, and i ends as the helper count.
			// For example, two helpers fill rows 0 and 1 and leave i at 2, which hides
			// none_participant.
			var i = 0;
			foreach(var h in r.helper_list)
			{
				raid_main_.raid_info_participant_list[i].text = h.user_name;
				++i;
			}

			if(i>0)
			{
				raid_main_.none_participant.SetActive(false);
			}else
			{
				raid_main_.none_participant.SetActive(true);
			}

			raid_main_.popup_window.RaidBossInfomation(raid_main_.getSelectRaidBossData(), new Vector3(0, 180));

			raid_main_.android_back_key.back += _backButton;
			raid_main_.back_button.OnClick += _backButton;
			// The item components stay disabled after this state; RaidIdleState turns the list
			// items back on through setActiveUiItemList(true).
			foreach(var item in raid_main_.raid_boss_list.ui_item_list)
			{
				item.enabled = false;
			}
		}

		public override void OnUpdate()
		{
			base.OnUpdate();
		}

		public override void OnExit()
		{
			raid_main_.android_back_key.back -= _backButton;
			raid_main_.back_button.OnClick -= _backButton;
			// back_button_move returns to point 0 however the state is left, matching what
			// _backButton does.
			raid_main_.back_button_move.setPoint(0);
		}

		/// <summary>
		/// No spirit is spent here. The handler only checks that 1 is available, stores the choice
		/// and hides the title panel. raid_restoration_data must be non-null, because it is written
		/// to.
		/// </summary>
		void _pushSpritOne(tk2dButton button)
		{
			raid_main_.playSe("select");
			raid_main_.setEnableWindowHitMask(true);
			if(raid_main_.isSpiritEnough(1))
			{
				raid_main_.select_spirit_num = 1;
				raid_main_.raid_restoration_data.select_spirit_num_ = raid_main_.select_spirit_num;
				raid_main_.outTitlePanel();
				event_name = "FriendSelect";
			}else
			{
				event_name = "NotEnough";
			}
		}

		/// <summary>
		/// Same steps as _pushSpritOne, with a count of 3.
		/// </summary>
		void _pushSpritThree(tk2dButton button)
		{
			raid_main_.playSe("select");
			raid_main_.setEnableWindowHitMask(true);
			if(raid_main_.isSpiritEnough(3))
			{
				raid_main_.select_spirit_num = 3;
				raid_main_.raid_restoration_data.select_spirit_num_ = raid_main_.select_spirit_num;
				raid_main_.outTitlePanel();
				event_name = "FriendSelect";
			}else
			{
				event_name = "NotEnough";
			}
		}

		void _backButton()
		{
			// A back press is ignored while popup_window.is_end is false.
			if(raid_main_.popup_window.is_end)
			{
				raid_main_.setEnableWindowHitMask(true);
				// Both handlers are removed here as well as in OnExit, so a repeated press cannot
				// run the close twice.
				raid_main_.android_back_key.back -= _backButton;
				raid_main_.back_button.OnClick -= _backButton;
				raid_main_.outTitlePanel();
				raid_main_.back_button_move.setPoint(0);
				raid_main_.playSe("cancel");
				raid_main_.popup_window.Close();
				event_name = "Close";
			}
		}
	}
}
