/*
 * Fills a CommonGetUrlResponse from a decoded dictionary. After the common response part it reads
 * nine URL strings, two integer flags and a campaign id string, yielding once after every one of
 * these thirteen steps.
 */
using System.Collections.Generic;
using System.Collections;
using System.Text;
public partial class ServerResponseParseHelper
{
	public static IEnumerator ParseClass_CommonGetUrlResponse(Dictionary<string, object> dictionary, CommonGetUrlResponse target)
	{
		var builder = new StringBuilder();
		ParseClass_ServerWebResponse(dictionary, target, ref builder);
		yield return null;
		// A caller that reads a URL field before the enumerator reaches its step sees whatever the
		// field held before parsing began.
		ParseString(dictionary, "asset_bundle_url", ref target.asset_bundle_url, ref builder);
		yield return null;
		ParseString(dictionary, "base_data_url", ref target.base_data_url, ref builder);
		yield return null;
		ParseString(dictionary, "notice_url", ref target.notice_url, ref builder);
		yield return null;
		ParseString(dictionary, "home_banner_url", ref target.home_banner_url, ref builder);
		yield return null;
		ParseString(dictionary, "help_url", ref target.help_url, ref builder);
		yield return null;
		ParseString(dictionary, "contact_form_url", ref target.contact_form_url, ref builder);
		yield return null;
		ParseString(dictionary, "terms_web_url", ref target.terms_web_url, ref builder);
		yield return null;
		ParseString(dictionary, "charges_law_url", ref target.charges_law_url, ref builder);
		yield return null;
		ParseString(dictionary, "settlement_law_web_url", ref target.settlement_law_web_url, ref builder);
		yield return null;
		// invite_flg and lobi_flg interrupt the string reads and go through ParseInt, so their
		// fields must match the type that helper writes.
		ParseInt(dictionary, "invite_flg", ref target.invite_flg, ref builder);
		yield return null;
		ParseInt(dictionary, "lobi_flg", ref target.lobi_flg, ref builder);
		yield return null;
		ParseString(dictionary, "atom_campaign_id", ref target.atom_campaign_id, ref builder);
		yield return null;
	}
}
