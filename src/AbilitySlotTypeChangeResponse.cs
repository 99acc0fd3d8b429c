/*
 * Holds the AbilitySlotTypeChange reply. The card starts empty and the three counters start at
 * zero until the parse helper fills them in.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class AbilitySlotTypeChangeResponse : ServerWebResponse
{
	public CardData card_data;
	public int ring_num;
	public int slot_lot_all_ticket;
	public int slot_lot_single_ticket;


	public AbilitySlotTypeChangeResponse()
		: base()
	{
		card_data = new CardData();
		ring_num = 0;
		slot_lot_all_ticket = 0;
		slot_lot_single_ticket = 0;

		__type = "AbilitySlotTypeChange";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_AbilitySlotTypeChangeResponse(dictionary, this);
		// MoveNext sits alone inside the try because C# does not allow yield return inside a try
		// that has a catch. Any throw is stored by SetException and ends the parse.
		while (true) {
			try {
				if (!e.MoveNext()) {
					break;
				}
			}
			catch (Exception ex) {
				SetException(ex);
				break;
			}
			yield return e;
		}
	}
}
