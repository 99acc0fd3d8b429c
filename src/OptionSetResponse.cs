/*
 * Parses the OptionSet reply, which adds no fields of its own, by stepping
 * ServerResponseParseHelper's parser. An exception from any step is recorded with SetException
 * before the loop stops.
 */
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// オプションパラメータを更新する
/// </summary>
public class OptionSetResponse : ServerWebResponse
{

		public OptionSetResponse()
	{
	__type = "OptionSet";
}

	public override IEnumerator ParseResponse( Dictionary<string, System.Object> dictionary )
	{
		IEnumerator enumerator = ServerResponseParseHelper.ParseClass_OptionSetResponse( dictionary, this );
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
