/*
 * Holds the AlbumCardList reply. list starts as null rather than an empty array, so readers must
 * check for null before indexing it.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class AlbumCardListResponse : ServerWebResponse
{
	public CharacterAlbumData[] list;


	public AlbumCardListResponse()
		: base()
	{
		list = null;

		__type = "AlbumCardList";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_AlbumCardListResponse(dictionary, this);
		while (true) {
			try {
				if (!e.MoveNext()) {
					break;
				}
			}
			catch (Exception ex) {
				SetException(ex);
				break;
			}
			yield return e;
		}
	}
}
