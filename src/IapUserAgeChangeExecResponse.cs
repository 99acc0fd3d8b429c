/*
 * Holds the single limit integer from the UserAgeChangeExec reply, which stays 0 until the
 * generated parser, run step by step, assigns it.
 */
using System.Collections;
using System.Collections.Generic;

public class IapUserAgeChangeExecResponse : ServerWebResponse
{
	public int limit;
	
	
	public IapUserAgeChangeExecResponse() : base()
	{
		this.limit = 0;
		this.__type = "IapUserAgeChangeExec";
	}
	
	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		var enumerator = ServerResponseParseHelper.ParseClass_IapUserAgeChangeExecResponse(dictionary, this);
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
				// A parser failure is stored with SetException and ends the iteration.
				SetException(ex);
				break;
			}
			yield return enumerator;
		}
		
	}
}
