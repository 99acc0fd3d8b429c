/*
 * Receives present_list, user_data, card_list and is_receive_faild from the PresentRecv reply
 * through ServerResponseParseHelper's parser. user_data starts as a new UserData rather than null,
 * the arrays start null and the flag starts at 0. A parser step that throws is stored with
 * SetException.
 */
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// プレゼント受信レスポンス
/// </summary>
public class PresentRecvResponse : ServerWebResponse
{
	public PresentData[] present_list = null;
	public UserData user_data = new UserData();
	public CardData[] card_list = null;
	public int is_receive_faild = 0;

		public PresentRecvResponse()
	{
	__type = "PresentRecv";
}

	public override IEnumerator ParseResponse( Dictionary<string, System.Object> dictionary )
	{
		IEnumerator enumerator = ServerResponseParseHelper.ParseClass_PresentRecvResponse( dictionary, this );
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
