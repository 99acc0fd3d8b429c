/*
 * Fills a GachaExecResponse in ten yielded steps: the common response part, seven integer balances
 * and flags, the card_list array of GachaPrize, and a battle_gacha_result struct.
 */
using System.Collections.Generic;
using System.Collections;
using System.Text;
public partial class ServerResponseParseHelper
{
	public static IEnumerator ParseClass_GachaExecResponse(Dictionary<string, object> dictionary, GachaExecResponse target)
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
		// is_present_box is read with ParseInt like the counts above it, so its field must take
		// the type that helper writes.
		ParseInt(dictionary, "is_present_box", ref target.is_present_box, ref builder);
		yield return null;
		ParseStructArray_GachaPrize(dictionary, "card_list", ref target.card_list, ref builder);
		yield return null;
		// battle_gacha_result is parsed last, so it is only set during the tenth MoveNext;
		// stopping earlier leaves it unchanged.
		ParseStruct_BattleGachaResult(dictionary, "battle_gacha_result", ref target.battle_gacha_result, ref builder);
		yield return null;
	}
}
