/*
 * Holds the item_list array, which stays null until the parser assigns it. It is filled by
 * stepping ServerResponseParseHelper's ItemList parser; a thrown exception is stored through
 * SetException and the loop ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// アイテムリストを取得する
/// </summary>
public class ItemListResponse : ServerWebResponse
{
	public ItemData[] item_list = null;

		public ItemListResponse()
	{
	__type = "ItemList";
}

	public override IEnumerator ParseResponse( Dictionary<string, System.Object> dictionary )
	{
		IEnumerator enumerator = ServerResponseParseHelper.ParseClass_ItemListResponse( dictionary, this );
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
