/*
 * Opens the party screen. It sets the armory title, marks the main party's button, and opens the
 * title, back button and party menu, finishing in the same frame.
 */
using UnityEngine;
using ellania;
using HutongGames.PlayMaker;

namespace ellania.Boss
{
	[HutongGames.PlayMaker.ActionCategory("Boss")]
	public class BossInfoPartyInitState : ellania.State.ConnectionBaseState
	{
		public override void OnEnter()
		{
			Singleton<BossInfoMain>.instance.menu_title.setTitle("map_armory_title" );

			Map.MapParty map_party_ = Singleton<BossInfoMain>.instance.party_menu.map_party;

			Singleton<BossInfoMain>.instance.party_button_group.setCurrentParty(map_party_.main_party_index);

			Singleton<BossInfoMain>.instance.menu_title.open();
			Singleton<BossInfoMain>.instance.back_button.open();
			Singleton<BossInfoMain>.instance.party_menu.open();

			Finish();
		}
	}
}
