/*
 * Holds the URLs and flags returned by the CommonGetUrl call. The constructor gives every field an
 * empty or zero value. ParseResponse drives
 * ServerResponseParseHelper.ParseClass_CommonGetUrlResponse over the decoded dictionary, and any
 * exception thrown while stepping it is recorded through SetException instead of escaping.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/*
url情報取得
	*/
public class CommonGetUrlResponse : ServerWebResponse
{
	public string asset_bundle_url;
	public string base_data_url;
	///<summary>
	///お知らせurl
	///</summary>
	public string notice_url;
	///<summary>
	///ホームバナー
	///</summary>
	public string home_banner_url;
	///<summary>
	///ヘルプページURL
	///</summary>
	public string help_url;
	///<summary>
	///お問い合わせフォームURL
	///</summary>
	public string contact_form_url;
	///<summary>
	///利用規約URL
	///</summary>
	public string terms_web_url;
	///<summary>
	///特定商取引法のURL
	///</summary>
	public string charges_law_url;
	///<summary>
	///資金決済法のURL
	///</summary>
	public string settlement_law_web_url;
	public int invite_flg;
	public int lobi_flg;
	public string atom_campaign_id;
	public CommonGetUrlResponse()
		: base()
	{
		asset_bundle_url = string.Empty;
		base_data_url = string.Empty;
		notice_url = string.Empty;
		home_banner_url = string.Empty;
		help_url = string.Empty;
		contact_form_url = string.Empty;
		terms_web_url = string.Empty;
		charges_law_url = string.Empty;
		settlement_law_web_url = string.Empty;
		invite_flg = 0;
		lobi_flg = 0;
		atom_campaign_id = string.Empty;
		// Matches the name "CommonGetUrl" that CommonGetUrlRequest passes to ServerWebRequest.
		__type = "CommonGetUrl";
	}

	/// <summary>
	/// MoveNext is called inside try because C# forbids yield return inside a try block that has a
	/// catch clause, so the yield sits after it. Each successful step yields the helper enumerator
	/// itself rather than its Current value, and the loop ends when the helper runs out or on its
	/// first exception.
	/// </summary>
	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator parseFunc = ServerResponseParseHelper.ParseClass_CommonGetUrlResponse(dictionary, this);
		while (true)
		{
			try
			{
				if (!parseFunc.MoveNext())
				{
					break;
				}
			}
			catch (System.Exception e)
			{
				SetException(e);
				break;
			}
			yield return parseFunc;
		}
	}
}
