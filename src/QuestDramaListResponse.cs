/*
 * Holds the QuestDramaList reply. drama_list starts as null rather than an empty array, so readers
 * must check for null before indexing it.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class QuestDramaListResponse : ServerWebResponse
{
	public DramaData[] drama_list;


	public QuestDramaListResponse()
		: base()
	{
		drama_list = null;

		__type = "QuestDramaList";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_QuestDramaListResponse(dictionary, this);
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
