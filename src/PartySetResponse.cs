/*
 * Parses the PartySet reply, which declares no fields of its own, by stepping
 * ServerResponseParseHelper's parser. A step that throws is recorded with SetException and stops
 * the loop.
 */
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// パーティーを更新する
/// </summary>
public class PartySetResponse : ServerWebResponse
{

		public PartySetResponse()
	{
	__type = "PartySet";
}

	public override IEnumerator ParseResponse( Dictionary<string, System.Object> dictionary )
	{
		IEnumerator enumerator = ServerResponseParseHelper.ParseClass_PartySetResponse( dictionary, this );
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
