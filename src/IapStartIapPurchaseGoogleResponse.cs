/*
 * Receives the StartIapPurchaseGoogle reply into need_parental_confirm, item_id and uniq_id. Each
 * starts at 0 or an empty string until the generated parser sets it.
 */
using System.Collections;
using System.Collections.Generic;

public class IapStartIapPurchaseGoogleResponse : ServerWebResponse
{
	public int need_parental_confirm;
	public string item_id;
	public string uniq_id;
	
	
	public IapStartIapPurchaseGoogleResponse() : base()
	{
		this.need_parental_confirm = 0;
		this.item_id = string.Empty;
		this.uniq_id = string.Empty;
		this.__type = "IapStartIapPurchaseGoogle";
	}
	
	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		var enumerator = ServerResponseParseHelper.ParseClass_IapStartIapPurchaseGoogleResponse(dictionary, this);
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
				// The exception is kept through SetException instead of propagating, and the loop
				// stops.
				SetException(ex);
				break;
			}
			yield return enumerator;
		}
		
	}
}
