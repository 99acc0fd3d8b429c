/*
 * Fills an ItemListResponse with the common response part and then the item_list array of
 * ItemData, yielding once after each of the two steps.
 */
using System.Collections.Generic;
using System.Collections;
using System.Text;
public partial class ServerResponseParseHelper
{
	public static IEnumerator ParseClass_ItemListResponse(Dictionary<string, object> dictionary, ItemListResponse target)
	{
		var builder = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref builder);
		yield return null;
		ParseStructArray_ItemData(dictionary, "item_list", ref target.item_list, ref builder);
		yield return null;
	}
}
