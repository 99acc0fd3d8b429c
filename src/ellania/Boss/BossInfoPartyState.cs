/*
 * Waits on the party screen for the player to leave it or pick another party. OnEnter hooks the
 * back button and the Android back key, clears the shared selection flags and turns on the party
 * map's button events. OnUpdate polls two signals each frame. The first is
 * BossInfoMain.is_party_end, where is_party_select decides between finishing forward and sending
 * "Back". The second is the party button group's pressed index, which switches main_party_index
 * and sends "PartyChange".
 */
using UnityEngine;
using ellania;

namespace ellania.Boss
{
	[HutongGames.PlayMaker.ActionCategory("Boss")]
	public class BossInfoPartyState : ellania.State.ConnectionBaseState 
	{
		private ellania.Setting.PartyButtonGroup party_button_group_;

		public override void OnEnter()
		{
			Singleton<BossInfoMain>.instance.back_button.item.OnClick += _pushButton;
            Singleton<BossInfoMain>.instance.android_back_key.back += _pushButton;

			party_button_group_ = Singleton<BossInfoMain>.instance.party_button_group;
			// -1 means no party button has been pressed; OnUpdate takes any value of 0 or more as
			// a party index.
			party_button_group_.push_party_button = -1;

			Singleton<BossInfoMain>.instance.is_party_end = false;
			Singleton<BossInfoMain>.instance.is_party_select = false;
			Singleton<BossInfoMain>.instance.is_edit_select = false;
			Singleton<BossInfoMain>.instance.is_battle_piece_select = false;
			Singleton<BossInfoMain>.instance.is_item_selct = false;

			Singleton<BossInfoMain>.instance.party_menu.map_party.setButtonEvent(true, true);
		}

		public override void OnUpdate()
		{
			if(Singleton<BossInfoMain>.instance.is_party_end)
			{
				Singleton<BossInfoMain>.instance.back_button.item.OnClick -= _pushButton;
                Singleton<BossInfoMain>.instance.android_back_key.back -= _pushButton;
				
				// This branch runs once per end signal, because is_party_end is cleared right
				// after the menu is hidden.
				Singleton<BossInfoMain>.instance.party_menu.setActive(false);
				Singleton<BossInfoMain>.instance.is_party_end = false;

				if(Singleton<BossInfoMain>.instance.is_party_select)
				{
					Singleton<BossInfoMain>.instance.is_party_select = false;
					Singleton<BossInfoMain>.instance.is_edit_select = false;
					Singleton<BossInfoMain>.instance.is_battle_piece_select = false;
					Singleton<BossInfoMain>.instance.is_item_selct = false;
					Finish();
				}
				else
				{
					Singleton<BossInfoMain>.instance.is_helper = false;
					Singleton<BossInfoMain>.instance.main_fsm.SendEvent("Back");
				}
			}

			// This is checked after the end branch in the same frame, so both can act on one
			// update. push_party_button is not reset here, only on the next OnEnter.
			if(0 <= party_button_group_.push_party_button)
			{
				Singleton<BossInfoMain>.instance.back_button.item.OnClick -= _pushButton;
                Singleton<BossInfoMain>.instance.android_back_key.back -= _pushButton;

				Singleton<BossInfoMain>.instance.playSe("select");

				Map.MapParty map_party = Singleton<BossInfoMain>.instance.party_menu.map_party;

				// パーティの番号変更
				map_party.main_party_index = party_button_group_.push_party_button;

				Singleton<BossInfoMain>.instance.main_fsm.SendEvent("PartyChange");
			}
		}

		public override void OnExit()
		{
			if(Singleton<BossInfoMain>.instance != null)
			{
				Singleton<BossInfoMain>.instance.back_button.item.OnClick -= _pushButton;
                Singleton<BossInfoMain>.instance.android_back_key.back -= _pushButton;
			}
		}

		private void _pushButton()
		{
			// The press is ignored while the launcher is pushed or the party menu is moving;
			// otherwise it unhooks both handlers, closes the title, back button and menu, and
			// clears the field.
			if(!Singleton<BossInfoMain>.instance.is_launcher_push &&
				!Singleton<BossInfoMain>.instance.party_menu.is_move)
			{
				Singleton<BossInfoMain>.instance.back_button.item.OnClick -= _pushButton;
				Singleton<BossInfoMain>.instance.android_back_key.back -= _pushButton;
				Singleton<BossInfoMain>.instance.playSe("cancel");
				
				Singleton<BossInfoMain>.instance.menu_title.close();
        		Singleton<BossInfoMain>.instance.back_button.close();
				Singleton<BossInfoMain>.instance.party_menu.close();

				Singleton<BossInfoMain>.instance.party_menu.map_party.clearField();
			}
		}
	}
}
