/*
 * Fills an IapCpProductListResponse: common response part, the product_list array of
 * CpProductData, then the banner_image_file string, with a yield after each of the three steps.
 */
using System.Collections.Generic;
using System.Collections;
using System.Text;
public partial class ServerResponseParseHelper
{
	public static IEnumerator ParseClass_IapCpProductListResponse(Dictionary<string, object> dictionary, IapCpProductListResponse target)
	{
		var builder = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref builder);
		yield return null;
		ParseStructArray_CpProductData(dictionary, "product_list", ref target.product_list, ref builder);
		yield return null;
		ParseString(dictionary, "banner_image_file", ref target.banner_image_file, ref builder);
		yield return null;
	}
}
