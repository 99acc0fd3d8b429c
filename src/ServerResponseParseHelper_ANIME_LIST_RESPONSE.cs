/*
 * Fills an AnimeListResponse by running the common response parse and then the anime_list struct
 * array, yielding once after each of these two steps.
 */
using System.Collections.Generic;
using System.Collections;
using System.Text;
public partial class ServerResponseParseHelper
{
	public static IEnumerator ParseClass_AnimeListResponse(Dictionary<string, object> dictionary, AnimeListResponse target)
	{
		var builder = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref builder);
		yield return null;
		ParseStructArray_AnimeData(dictionary, "anime_list", ref target.anime_list, ref builder);
		yield return null;
	}
}
