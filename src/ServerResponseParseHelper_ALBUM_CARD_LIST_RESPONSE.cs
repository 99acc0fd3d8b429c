/*
 * Fills an AlbumCardListResponse from a decoded dictionary: the common response part, then the
 * struct array under list, each followed by a yield.
 */
using System.Collections.Generic;
using System.Collections;
using System.Text;
public partial class ServerResponseParseHelper
{
	public static IEnumerator ParseClass_AlbumCardListResponse(Dictionary<string, object> dictionary, AlbumCardListResponse target)
	{
		var builder = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref builder);
		yield return null;
		ParseStructArray_CharacterAlbumData(dictionary, "list", ref target.list, ref builder);
		yield return null;
	}
}
