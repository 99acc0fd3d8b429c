/*
 * Receives two arrays and three integers from the PartyList reply. The ints start at 0 and the
 * arrays at null until ServerResponseParseHelper's parser assigns them. A step that throws is
 * stored with SetException and ends parsing.
 */
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// パーティーデータ一覧を取得する
/// </summary>
public class PartyListResponse : ServerWebResponse
{
	public int cost_max = 0;
	public int main_party = 0;
	public PartyData[] party_list = null;
	public CardData[] card_list = null;
	public int is_tutorial = 0;

		public PartyListResponse()
	{
	__type = "PartyList";
}

	public override IEnumerator ParseResponse( Dictionary<string, System.Object> dictionary )
	{
		IEnumerator enumerator = ServerResponseParseHelper.ParseClass_PartyListResponse( dictionary, this );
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
