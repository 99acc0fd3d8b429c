/*
 * Carries the CpBuyCheck reply, an is_cp_buy integer and a message string, and fills them by
 * stepping the generated parser as a coroutine.
 */
using System.Collections;
using System.Collections.Generic;

public class IapCpBuyCheckResponse : ServerWebResponse
{
	public int is_cp_buy;
	public string message;
	
	
	public IapCpBuyCheckResponse() : base()
	{
		// Fields the parser leaves unset keep 0 and an empty string.
		this.is_cp_buy = 0;
		this.message = string.Empty;
		this.__type = "IapCpBuyCheck";
	}
	
	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		var enumerator = ServerResponseParseHelper.ParseClass_IapCpBuyCheckResponse(dictionary, this);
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
