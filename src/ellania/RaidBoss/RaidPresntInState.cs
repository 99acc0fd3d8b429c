/*
 * Tells the player about an owner defeat reward after a raid result, but only when
 * is_get_owner_defeat_reward is 1; otherwise the state finishes at once. The notice header uses
 * the discovery sprite when the rewarded boss had no helpers and the rescue sprite otherwise. OK
 * and the Android back key both set event_name to "FINISHED". OnExit clears the scene parameter
 * and removes the back-key handler.
 */
using System.Collections.Generic;

using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.RaidBoss
{
	[ActionCategory("RaidBoss")]
	public class RaidPresntInState : RaidPopUpStateBase
	{
		RaidBossMain raid_main_ = null;
		public override void OnEnter()
		{
			raid_main_ = Singleton<RaidBossMain>.instance;
			raid_main_.android_back_key.back += _androidBackButton;
			raid_main_.setEnableWindowHitMask(false);
			var window_button_list = new List<KeyValuePair<RaidPopUpWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();
			window_button_list.Add(new KeyValuePair<RaidPopUpWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(RaidPopUpWindow.ButtonType.OK, _pushOk));

			if(raid_main_.raid_reward_data.is_get_owner_defeat_reward == 1)
			{
				string message_text = string.Empty;
				// defeat_count is placed inside an orange color tag, so 12 defeats shows as an
				// orange 12 within the sentence.
				message_text = "クロノス<color=orange>"+raid_main_.raid_reward_data.defeat_count+"</color>体撃破報酬が送られました!\nプレゼントボックスから受け取れます。";

				if(raid_main_.reward_raid_boss_data.helper_list.Length <= 0 )
				{
					raid_main_.reward_notice_sprite.SetSprite("raid_title_discovery");
				}else
				{
					raid_main_.reward_notice_sprite.SetSprite("raid_title_rescue");
				}


				raid_main_.popup_window.Open(RaidPopUpWindow.PopUpWindowType.eRewardNotice, message_text, window_button_list, true);
			}else
			{
				Finish();
			}
		}

		public override void OnUpdate()
		{
			base.OnUpdate();
		}

		public override void OnExit()
		{
			GameSystem.scene_manager.setParamater(null);
			raid_main_.android_back_key.back -= _androidBackButton;
		}

		void _pushOk(tk2dButton button)
		{
			raid_main_.setEnableWindowHitMask(true);
			raid_main_.playSe("select");
			event_name = "FINISHED";
		}

		void _androidBackButton()
		{
			raid_main_.setEnableWindowHitMask(true);
			_pushOk(null);
			raid_main_.popup_window.Close();
		}
	}
}
