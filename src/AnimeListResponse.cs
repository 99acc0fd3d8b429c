/*
 * Holds the anime_list array from the AnimeList reply, which stays null until
 * ServerResponseParseHelper's parser assigns it. The parser is stepped as a coroutine, and an
 * exception thrown by a step is stored with SetException, which ends parsing.
 */
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// アニメするリストを取得する
/// </summary>
public class AnimeListResponse : ServerWebResponse
{
	public AnimeData[] anime_list = null;

		public AnimeListResponse()
	{
	__type = "AnimeList";
}

	public override IEnumerator ParseResponse( Dictionary<string, System.Object> dictionary )
	{
		IEnumerator enumerator = ServerResponseParseHelper.ParseClass_AnimeListResponse( dictionary, this );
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
