/*
 * Holds the fields returned by the CompleteIapPurchaseGoogle call and fills them by stepping the
 * generated parser as a coroutine.
 */
using System.Collections;
using System.Collections.Generic;

public class IapCompleteIapPurchaseGoogleResponse : ServerWebResponse
{
	public int cp;
	public int cp_destination;
	public string msg;
	public int stat;
	
	
	public IapCompleteIapPurchaseGoogleResponse() : base()
	{
		this.cp = 0;
		this.cp_destination = 0;
		this.msg = string.Empty;
		this.stat = 0;
		this.__type = "IapCompleteIapPurchaseGoogle";
	}
	
	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		var enumerator = ServerResponseParseHelper.ParseClass_IapCompleteIapPurchaseGoogleResponse(dictionary, this);
		while(true)
		{
			try
			{
				// MoveNext sits inside the try because C# forbids yield return in a try that has a
				// catch. A throw goes to SetException and ends the loop instead of reaching the
				// caller.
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
