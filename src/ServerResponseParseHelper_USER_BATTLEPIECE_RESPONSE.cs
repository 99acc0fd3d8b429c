/*
 * Fills a UserBattlepieceResponse with the common response part and then the battlepiece_list
 * array of BattlepieceData, yielding once after each of the two steps.
 */
using System.Collections.Generic;
using System.Collections;
using System.Text;
public partial class ServerResponseParseHelper
{
	public static IEnumerator ParseClass_UserBattlepieceResponse(Dictionary<string, object> dictionary, UserBattlepieceResponse target)
	{
		var builder = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref builder);
		yield return null;
		ParseStructArray_BattlepieceData(dictionary, "battlepiece_list", ref target.battlepiece_list, ref builder);
		yield return null;
	}
}
