/*
 * Receives a CpProductData array and a banner_image_file name from the CpProductList call, filling
 * them by stepping the generated parser.
 */
using System.Collections;
using System.Collections.Generic;

public class IapCpProductListResponse : ServerWebResponse
{
	public CpProductData[] product_list;
	public string banner_image_file;
	
	
	public IapCpProductListResponse() : base()
	{
		// product_list starts as null rather than an empty array, so readers must check for null
		// if the parser never sets it.
		this.product_list = null;
		this.banner_image_file = string.Empty;
		this.__type = "IapCpProductList";
	}
	
	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		var enumerator = ServerResponseParseHelper.ParseClass_IapCpProductListResponse(dictionary, this);
		while(true)
		{
			try
			{
				if (!enumerator.MoveNext())
				{
					break;
				}
			}
			catch(System.Exception ex)
			{
				SetException(ex);
				break;
			}
			yield return enumerator;
		}
		
	}
}
