/*
 * Carries no fields for the RegistNoahId reply. It only sets __type and runs the generated parser
 * step by step, stopping and recording the error if the parser throws.
 */
using System.Collections;
using System.Collections.Generic;

public class RegistNoahIdResponse : ServerWebResponse
{
	
	
	public RegistNoahIdResponse() : base()
	{
		this.__type = "RegistNoahId";
	}
	
	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		var enumerator = ServerResponseParseHelper.ParseClass_RegistNoahIdResponse(dictionary, this);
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
