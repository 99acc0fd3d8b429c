/*
 * Fills a GachaResponse in eleven yielded steps: common response part, six currency and ticket
 * counts, the packs array, two integer flags, and the pickup_list array.
 */
using System.Collections.Generic;
using System.Collections;
using System.Text;
public partial class ServerResponseParseHelper
{
	public static IEnumerator ParseClass_GachaResponse(Dictionary<string, object> dictionary, GachaResponse target)
	{
		var builder = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref builder);
		yield return null;
		ParseInt(dictionary, "cp_num", ref target.cp_num, ref builder);
		yield return null;
		ParseInt(dictionary, "ticket_num", ref target.ticket_num, ref builder);
		yield return null;
		ParseInt(dictionary, "sp_ticket_num", ref target.sp_ticket_num, ref builder);
		yield return null;
		ParseInt(dictionary, "coin_normal_num", ref target.coin_normal_num, ref builder);
		yield return null;
		ParseInt(dictionary, "coin_raid_num", ref target.coin_raid_num, ref builder);
		yield return null;
		ParseInt(dictionary, "ring_num", ref target.ring_num, ref builder);
		yield return null;
		// The six integer reads above match GachaExecResponse's key for key and in the same order;
		// packs is where the two parsers diverge.
		ParseStructArray_GachaPack(dictionary, "packs", ref target.packs, ref builder);
		yield return null;
		// is_tutorial and is_sp_product are read with ParseInt like the counts, not with a
		// separate flag parser.
		ParseInt(dictionary, "is_tutorial", ref target.is_tutorial, ref builder);
		yield return null;
		ParseInt(dictionary, "is_sp_product", ref target.is_sp_product, ref builder);
		yield return null;
		ParseStructArray_GachaPickup(dictionary, "pickup_list", ref target.pickup_list, ref builder);
		yield return null;
	}
}
