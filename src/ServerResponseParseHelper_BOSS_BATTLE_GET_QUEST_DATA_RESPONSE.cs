/*
 * Fills a BossBattleGetQuestDataResponse in three steps (the common response part, the boss_data
 * struct and the ranking array), yielding after each, so MoveNext returns true three times and
 * then false.
 */
using System.Collections.Generic;
using System.Collections;
using System.Text;
public partial class ServerResponseParseHelper
{
	public static IEnumerator ParseClass_BossBattleGetQuestDataResponse(Dictionary<string, object> dictionary, BossBattleGetQuestDataResponse target)
	{
		var builder = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref builder);
		yield return null;
		ParseStruct_BossBattleData(dictionary, "boss_data", ref target.boss_data, ref builder);
		yield return null;
		ParseStructArray_BossBattleRankingData(dictionary, "ranking", ref target.ranking, ref builder);
		yield return null;
	}
}
