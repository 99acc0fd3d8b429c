/*
 * Holds need_parental_confirm, item_id and uniq_id from the StartIapPurchaseApple reply and fills
 * them by driving the generated parser as a coroutine.
 */
using System.Collections;
using System.Collections.Generic;

public class IapStartIapPurchaseAppleResponse : ServerWebResponse
{
	public int need_parental_confirm;
	public string item_id;
	public string uniq_id;
	
	
	public IapStartIapPurchaseAppleResponse() : base()
	{
		this.need_parental_confirm = 0;
		this.item_id = string.Empty;
		this.uniq_id = string.Empty;
		this.__type = "IapStartIapPurchaseApple";
	}
	
	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		var enumerator = ServerResponseParseHelper.ParseClass_IapStartIapPurchaseAppleResponse(dictionary, this);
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
				// The parser's exception is stored rather than rethrown, and no further parser
				// steps run after it.
				SetException(ex);
				break;
			}
			yield return enumerator;
		}
		
	}
}
