/*
 * Keeps the account_id from an account-transfer reply and steps the shared parser through the
 * reply dictionary.
 */
using System;
using System.Collections;
using System.Collections.Generic;


public class CommonAccountTransferResponse : ServerWebResponse
{
	public string account_id;

	public CommonAccountTransferResponse()
	{
		this.account_id = string.Empty;
		this.__type = "CommonAccountTransfer";
	}
	/// <summary>
	/// Account transfer
	/// 
	/// </summary>
	public override IEnumerator ParseResponse( Dictionary<string, object> dictionary )
	{
		IEnumerator coroutine = ServerResponseParseHelper.ParseClass_CommonAccountTransferResponse( dictionary, this );
		// yield return may not sit inside a try block that has a catch, so only MoveNext is
		// guarded; a thrown parse error is stored through SetException and ends the loop.
		while ( true ) {
			try {
				if ( coroutine.MoveNext() == false ) {
					break;
				}
			}
			catch ( Exception e ) {
				SetException( e );
				break;
			}
			yield return coroutine;
		}
	}
}
