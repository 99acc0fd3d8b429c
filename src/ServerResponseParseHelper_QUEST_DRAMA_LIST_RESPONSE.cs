/*
 * Fills a QuestDramaListResponse with the common response part and then the drama_list array,
 * using the same DramaData type that DramaViewResponse reads singly.
 */
using System.Collections.Generic;
using System.Collections;
using System.Text;
public partial class ServerResponseParseHelper
{
	public static IEnumerator ParseClass_QuestDramaListResponse(Dictionary<string, object> dictionary, QuestDramaListResponse target)
	{
		var builder = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref builder);
		yield return null;
		ParseStructArray_DramaData(dictionary, "drama_list", ref target.drama_list, ref builder);
		yield return null;
	}
}
