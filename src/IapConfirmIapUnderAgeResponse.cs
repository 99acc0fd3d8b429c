/*
 * Receives item_id and uniq_id from the ConfirmIapUnderAge call, both starting as empty strings,
 * and fills them by stepping the generated parser.
 */
using System.Collections;
using System.Collections.Generic;

public class IapConfirmIapUnderAgeResponse : ServerWebResponse
{
	public string item_id;
	public string uniq_id;
	
	
	public IapConfirmIapUnderAgeResponse() : base()
	{
		this.item_id = string.Empty;
		this.uniq_id = string.Empty;
		this.__type = "IapConfirmIapUnderAge";
	}
	
	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		var enumerator = ServerResponseParseHelper.ParseClass_IapConfirmIapUnderAgeResponse(dictionary, this);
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
			// Yields the parser's enumerator object itself, not its Current value, once per
			// successful step.
			yield return enumerator;
		}
		
	}
}
