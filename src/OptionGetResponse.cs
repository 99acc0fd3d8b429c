/*
 * Fills param_array from the OptionGet reply by stepping ServerResponseParseHelper's parser. Only
 * MoveNext is wrapped in the try/catch, because C# allows no yield return inside a try that has a
 * catch.
 */
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// オプション情報を取得する
/// </summary>
public class OptionGetResponse : ServerWebResponse
{
	public OptionData[] param_array = null;

		public OptionGetResponse()
	{
	__type = "OptionGet";
}

	public override IEnumerator ParseResponse( Dictionary<string, System.Object> dictionary )
	{
		IEnumerator enumerator = ServerResponseParseHelper.ParseClass_OptionGetResponse( dictionary, this );
		while ( true ) {
			try {
				if ( !enumerator.MoveNext() ) {
					break;
				}
			} catch( Exception ex ) {
				this.SetException( ex );
				break;
			}
			
			yield return enumerator;
		}
	}

}
