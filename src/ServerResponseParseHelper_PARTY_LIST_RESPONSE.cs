/*
 * Fills a PartyListResponse in six yielded steps: common response part, the cost_max and
 * main_party integers, the party_list and card_list arrays, then is_tutorial.
 */
using System.Collections.Generic;
using System.Collections;
using System.Text;
public partial class ServerResponseParseHelper
{
	public static IEnumerator ParseClass_PartyListResponse(Dictionary<string, object> dictionary, PartyListResponse target)
	{
		var builder = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref builder);
		yield return null;
		ParseInt(dictionary, "cost_max", ref target.cost_max, ref builder);
		yield return null;
		ParseInt(dictionary, "main_party", ref target.main_party, ref builder);
		yield return null;
		// party_list and card_list reuse the PartyData and CardData array parsers that
		// CardListResponse also calls, with the same keys.
		ParseStructArray_PartyData(dictionary, "party_list", ref target.party_list, ref builder);
		yield return null;
		ParseStructArray_CardData(dictionary, "card_list", ref target.card_list, ref builder);
		yield return null;
		ParseInt(dictionary, "is_tutorial", ref target.is_tutorial, ref builder);
		yield return null;
	}
}
