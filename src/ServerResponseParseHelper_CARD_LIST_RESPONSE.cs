/*
 * Fills a CardListResponse with the common response part, then the card_list array and the
 * party_list array, so three MoveNext calls return true before the enumerator ends.
 */
using System.Collections.Generic;
using System.Collections;
using System.Text;
public partial class ServerResponseParseHelper
{
	public static IEnumerator ParseClass_CardListResponse(Dictionary<string, object> dictionary, CardListResponse target)
	{
		var builder = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref builder);
		yield return null;
		ParseStructArray_CardData(dictionary, "card_list", ref target.card_list, ref builder);
		yield return null;
		ParseStructArray_PartyData(dictionary, "party_list", ref target.party_list, ref builder);
		yield return null;
	}
}
