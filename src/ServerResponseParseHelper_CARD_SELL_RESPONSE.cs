/*
 * Fills a CardSellResponse: common response part, the card_list array, then four integers for
 * money and ring gained and their totals, yielding after each step.
 */
using System.Collections.Generic;
using System.Collections;
using System.Text;
public partial class ServerResponseParseHelper
{
	public static IEnumerator ParseClass_CardSellResponse(Dictionary<string, object> dictionary, CardSellResponse target)
	{
		var builder = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref builder);
		yield return null;
		ParseStructArray_CardData(dictionary, "card_list", ref target.card_list, ref builder);
		yield return null;
		// The get_ and total_ values are read as sent; nothing here adds the gained amounts to
		// compute the totals.
		ParseInt(dictionary, "get_money", ref target.get_money, ref builder);
		yield return null;
		ParseInt(dictionary, "get_ring", ref target.get_ring, ref builder);
		yield return null;
		ParseInt(dictionary, "total_money", ref target.total_money, ref builder);
		yield return null;
		ParseInt(dictionary, "total_ring", ref target.total_ring, ref builder);
		yield return null;
	}
}
