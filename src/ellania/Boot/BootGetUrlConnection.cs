/*
 * Boot action that requests the server URL set and spreads the response across the game. The base
 * data URL becomes the server communication URL and the asset bundle URL goes to NetworkContext.
 * The web page URLs and feature flags are stored in the system data before the action finishes.
 */
using HutongGames.PlayMaker;
using UnityEngine;
using ellania.State;

namespace ellania.Boot
{
	[ActionCategory("Boot")]
	public class BootGetUrlConnection : ConnectionBaseState
	{
		public BootGetUrlConnection()
		{
		}
		
		public override void OnEnter()
		{
			int environment = 0;
			// The request always carries version "1.0.0" and environment value 2.
			environment = 2;
			_request(CommonGetUrlRequest.Create("1.0.0", environment));
		}
		
		protected override void _requestSuccess(ServerWebResponse in_response)
		{
			CommonGetUrlResponse response = in_response as CommonGetUrlResponse;
			
			//URL分解
			string url = response.base_data_url;
			// Stripping the scheme and every slash turns a host with a trailing slash into the
			// bare host; slashes inside a path are removed too, which joins its segments.
			url = url.Replace("http://", string.Empty);
			url = url.Replace("https://", string.Empty);
			url = url.Replace("/", string.Empty);
			Debug.Log("base url:" + url);
			
			//通信ベースURLを保持
			ServerComm.SetURL(url);
			
			//アセットバンドルのURLを管理クラスに保持
			NetworkContext.assetURL = response.asset_bundle_url;

			//それ以外のURLをシステムデータに保持
			GameSystem.instance.system_data.notice_url = response.notice_url;
			GameSystem.instance.system_data.home_banner_url = response.home_banner_url;
			GameSystem.instance.system_data.help_url = response.help_url;
			GameSystem.instance.system_data.contact_form_url = response.contact_form_url;
			GameSystem.instance.system_data.terms_web_url = response.terms_web_url;
			GameSystem.instance.system_data.charges_law_url = response.charges_law_url;
			GameSystem.instance.system_data.settlement_law_web_url = response.settlement_law_web_url;
			//リワードブロック判定
			GameSystem.instance.system_data.invite_flg = response.invite_flg;
			GameSystem.instance.system_data.lobi_flg = response.lobi_flg;
			//アトムキャンペーン
			GameSystem.instance.system_data.atom_campaign_id = response.atom_campaign_id;

			Finish();
		}
	}
}
