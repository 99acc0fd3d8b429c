/*
 * Fills a DramaViewResponse with the common response part and then the single drama struct,
 * yielding once after each of the two steps.
 */
using System.Collections.Generic;
using System.Collections;
using System.Text;
public partial class ServerResponseParseHelper
{
	public static IEnumerator ParseClass_DramaViewResponse(Dictionary<string, object> dictionary, DramaViewResponse target)
	{
		var builder = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref builder);
		yield return null;
		ParseStruct_DramaData(dictionary, "drama", ref target.drama, ref builder);
		yield return null;
	}
}
