/*
 * Fills a PresentRecvResponse in five yielded steps: common response part, the present_list array,
 * user_data, the card_list array, and the is_receive_faild integer.
 */
using System.Collections.Generic;
using System.Collections;
using System.Text;
public partial class ServerResponseParseHelper
{
	public static IEnumerator ParseClass_PresentRecvResponse(Dictionary<string, object> dictionary, PresentRecvResponse target)
	{
		var builder = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref builder);
		yield return null;
		ParseStructArray_PresentData(dictionary, "present_list", ref target.present_list, ref builder);
		yield return null;
		ParseStruct_UserData(dictionary, "user_data", ref target.user_data, ref builder);
		yield return null;
		ParseStructArray_CardData(dictionary, "card_list", ref target.card_list, ref builder);
		yield return null;
		// Like every key here, is_receive_faild is looked up by its exact spelling.
		ParseInt(dictionary, "is_receive_faild", ref target.is_receive_faild, ref builder);
		yield return null;
	}
}
