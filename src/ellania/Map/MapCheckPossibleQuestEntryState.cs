/*
 * Decides whether the selected quest can be entered. It disables the launcher panel, then compares
 * the quest's AP cost with the first time_recover entry's max. It fires "NotPossible" when the
 * cost is higher and finishes otherwise.
 */
namespace ellania.Map {
	/// <summary>
	/// 入室可能なクエストかどうかを調べる.
	/// </summary>
	[HutongGames.PlayMaker.ActionCategory("Map")]
	public class MapCheckPossibleQuestEntryState : HutongGames.PlayMaker.FsmStateAction {
		
		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public MapCheckPossibleQuestEntryState() {
		}

		public override void OnEnter()
		{
			GameSystem.portal_manager._launcher_ctrl.EnablePanel(false);
			if (isCheckPossibleQuestEntry()) {
				Fsm.Event("NotPossible");
			} else {
				Finish();
			}
		}

		/// <summary>
		/// クエスト入室可能かどうか調べる.
		/// </summary>
		/// <returns><c>true</c>ならば入室できない<c>false</c>ならば入室できる.</returns>
		private bool isCheckPossibleQuestEntry()
		{
			// The comparison is strict: a cost of 30 against a max of 25 blocks entry, while a
			// cost of 25 against a max of 25 is allowed.
			return MapMain.instance.quest_list.current_quest_data.ap > GameSystem.instance.game_data.user_data.time_recover[0].max;
		}
	}
}
