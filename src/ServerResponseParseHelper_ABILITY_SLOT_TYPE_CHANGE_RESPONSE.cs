/*
 * Fills an AbilitySlotTypeChangeResponse in five yielded steps: the common response part,
 * card_data, then three integer counts.
 */
using System.Collections.Generic;
using System.Collections;
using System.Text;
public partial class ServerResponseParseHelper
{
	public static IEnumerator ParseClass_AbilitySlotTypeChangeResponse(Dictionary<string, object> dictionary, AbilitySlotTypeChangeResponse target)
	{
		var builder = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref builder);
		yield return null;
		ParseStruct_CardData(dictionary, "card_data", ref target.card_data, ref builder);
		yield return null;
		// ParseInt writes into the target field through ref, so these members must stay fields,
		// since C# cannot pass a property by ref.
		ParseInt(dictionary, "ring_num", ref target.ring_num, ref builder);
		yield return null;
		ParseInt(dictionary, "slot_lot_all_ticket", ref target.slot_lot_all_ticket, ref builder);
		yield return null;
		ParseInt(dictionary, "slot_lot_single_ticket", ref target.slot_lot_single_ticket, ref builder);
		yield return null;
	}
}
