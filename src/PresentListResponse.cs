/*
 * Holds present_list, which is null until ServerResponseParseHelper's parser assigns it. The
 * parser is stepped as a coroutine, and any exception a step throws is kept with SetException,
 * which ends the loop.
 */
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// プレゼントリストを取得する
/// </summary>
public class PresentListResponse : ServerWebResponse
{
	public PresentData[] present_list = null;

		public PresentListResponse()
	{
	__type = "PresentList";
}

	public override IEnumerator ParseResponse( Dictionary<string, System.Object> dictionary )
	{
		IEnumerator enumerator = ServerResponseParseHelper.ParseClass_PresentListResponse( dictionary, this );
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
