/*
 * Fills a BossBattleListResponse from a decoded dictionary with the common response part and then
 * the area_list array of BossBattleAreaData, one yield per step.
 */
using System.Collections.Generic;
using System.Collections;
using System.Text;
public partial class ServerResponseParseHelper
{
	public static IEnumerator ParseClass_BossBattleListResponse(Dictionary<string, object> dictionary, BossBattleListResponse target)
	{
		var builder = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref builder);
		yield return null;
		ParseStructArray_BossBattleAreaData(dictionary, "area_list", ref target.area_list, ref builder);
		yield return null;
	}
}
