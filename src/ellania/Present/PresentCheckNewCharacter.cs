/*
 * Raises NewCharacter when PresentMain holds a card list with at least one card whose is_new
 * equals 1. A null list or a list with no such card just finishes the state.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ellania.Present
{
[HutongGames.PlayMaker.ActionCategory ("Present")]
public class PresentCheckNewCharacter : HutongGames.PlayMaker.FsmStateAction {
	public override void OnEnter ()
	{
		if (Singleton<PresentMain>.instance.card_data_list != null && checkNewCharacter(Singleton<PresentMain>.instance.card_data_list)) {
			Fsm.Event ("NewCharacter");
		} else {
			Finish ();
		}
	}

	/// <summary>
	/// Checks the new character.
	/// </summary>
	/// <returns><c>true</c>, if new character was checked, <c>false</c> otherwise.</returns>
	private bool checkNewCharacter(List<CardData> in_card_data_list){
		foreach (CardData data in in_card_data_list) {
			// Returns at the first match, so flags 0, 1, 0 stop at the second card, while all
			// zeros fall through to false.
			if (data.is_new == 1) {
				return true;
			}
		}

		return false;
	}
}
}
