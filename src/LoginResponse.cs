/*
 * Declares no fields of its own for the Login reply. It hands the dictionary to the generated
 * parser, stepping it as a coroutine and recording any exception.
 */
using System.Collections;
using System.Collections.Generic;

public class LoginResponse : ServerWebResponse
{
	public LoginResponse() : base()
	{
		this.__type = "Login";
	}
	
	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		var enumerator = ServerResponseParseHelper.ParseClass_LoginResponse(dictionary, this);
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
