/*
 * Receives the five string fields of the CommonGetBchPlayerParam reply, each starting as an empty
 * string rather than null, and fills them through ServerResponseParseHelper. Each step runs inside
 * a try, and a failed step is stored with SetException.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class CommonGetBchPlayerParamResponse : ServerWebResponse
{
	public string pid;
	public string plyr_ssn;
	public string page_ssn;
	public string d;
	public string bk;

	public CommonGetBchPlayerParamResponse()
	{
	pid = string.Empty;
	plyr_ssn = string.Empty;
	page_ssn = string.Empty;
	d = string.Empty;
	bk = string.Empty;
	__type = "CommonGetBchPlayerParam";
}

	public override IEnumerator ParseResponse( Dictionary<string, System.Object> dictionary )
	{
		IEnumerator enumerator = ServerResponseParseHelper.ParseClass_CommonGetBchPlayerParamResponse( dictionary, this );
		while ( true ) {
			try {
				if ( !enumerator.MoveNext() ) {
					break;
				}
			} catch( Exception ex ) {
				this.SetException( ex );
				break;
			}
			
			// Yields the helper's enumerator object itself, not its Current value.
			yield return enumerator;
		}
	}

}
