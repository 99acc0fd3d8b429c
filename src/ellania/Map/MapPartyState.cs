/*
 * Idle state of the party screen. It waits for a party button press and then sends "Make" with the
 * chosen index. Outside the tutorial it also enables the launcher panel and handles the Android
 * back key by sending "Back". Party buttons are enabled on entry and disabled on exit.
 */
namespace ellania.Map {
	/// <summary>
	/// マップパーティ.
	/// </summary>
	[HutongGames.PlayMaker.ActionCategory("Map")]
	public class MapPartyState : HutongGames.PlayMaker.FsmStateAction {
		private ellania.Setting.PartyButtonGroup party_button_group_ = null;
		private MapMain map_main_ = null;

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public MapPartyState() {
		}

		public override void OnEnter()
		{
			map_main_ = MapMain.instance;

			if (!ellania.Tutorial.TutorialController.isTutorial(ellania.Tutorial.TutorialController.sequential_id)) {
				GameSystem.portal_manager._launcher_ctrl.EnablePanel(true);
				// Hooked only outside the tutorial. OnExit unhooks under the same check, so the
				// tutorial state must not change between entry and exit.
				map_main_.android_back_key.back += _back;
			}

			map_main_.map_party.setButtonEvent(true, true);
			party_button_group_ = map_main_.party_button_group;

			// -1 means no button pressed. Any value of 0 or more is read as a party index in
			// OnUpdate.
			party_button_group_.push_party_button = -1;
		}
		
		public override void OnUpdate()
		{
			if (0 <= party_button_group_.push_party_button) {
				// The press is not reset to -1 here. The state relies on "Make" leaving this state
				// before the next frame.
				map_main_.map_party.main_party_index = party_button_group_.push_party_button;
				map_main_.playSe("select");
				map_main_.sendEventParty("Make");
			}
		}
		
		public override void OnExit()
		{
			if (!ellania.Tutorial.TutorialController.isTutorial(ellania.Tutorial.TutorialController.sequential_id)) {
				map_main_.android_back_key.back -= _back;
			}
			map_main_.map_party.setButtonEvent(false, true);
		}

		private void _back()
		{
			map_main_.playSe("cancel");
			Fsm.Event("Back");
		}
	}
}
