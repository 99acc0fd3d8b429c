/*
 * Holds the DramaView reply. drama starts as an empty DramaData, never null, and ParseResponse
 * fills it through the parse helper.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class DramaViewResponse : ServerWebResponse
{
	public DramaData drama;


	public DramaViewResponse()
		: base()
	{
		drama = new DramaData();

		__type = "DramaView";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_DramaViewResponse(dictionary, this);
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
