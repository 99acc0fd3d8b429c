/*
 * Sends an Apple purchase's receipt data, together with its language, platform, store, bundle and
 * transaction values, to iap/CompleteIapPurchaseApple.do, and pairs the call with
 * IapCompleteIapPurchaseAppleResponse. Create wraps the private constructor, which stores all
 * seven values and binds both factory delegates. Unlike the other requests here, RequestFactory
 * rewrites the base URL scheme before delegating to RequestFactory_Common.
 */
using UnityEngine;

//レシートを送信
public class IapCompleteIapPurchaseAppleRequest : ServerWebRequestFunctions
{
	public int lang;
	public int platform;
	public int store;
	public string bundle_id;
	public string transaction_id;
	public string receipt_data;
	///<summary>
	///0=キャッスルポイントに送られる 1=プレゼントボックスに送られる
	///</summary>
	public int presentbox;
	private IapCompleteIapPurchaseAppleRequest(int lang, int platform, int store, string bundle_id, string transaction_id, string receipt_data, int presentbox)
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.lang = lang;
		this.platform = platform;
		this.store = store;
		this.bundle_id = bundle_id;
		this.transaction_id = transaction_id;
		this.receipt_data = receipt_data;
		this.presentbox = presentbox;
	}
	
	public static IapCompleteIapPurchaseAppleRequest Create(int lang, int platform, int store, string bundle_id, string transaction_id, string receipt_data, int presentbox)
	{
		return new IapCompleteIapPurchaseAppleRequest(lang, platform, store, bundle_id, transaction_id, receipt_data, presentbox);
	}
	
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "iap/CompleteIapPurchaseApple.do";
		WWWForm form = new WWWForm();
		form.AddField("lang", lang.ToString());
		form.AddField("platform", platform.ToString());
		form.AddField("store", store.ToString());
		// The three string fields are added as given, with no trimming or checks here, while the
		// int fields are converted with ToString.
		form.AddField("bundle_id", bundle_id);
		form.AddField("transaction_id", transaction_id);
		form.AddField("receipt_data", receipt_data);
		form.AddField("presentbox", presentbox.ToString());
		ServerWebRequest req = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "IapCompleteIapPurchaseApple", funcs);
		req.sessionExist = true;
		req.ServerType = SERVER_TYPE.SIM;
		return req;
	}
	
	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL.Replace("http:", "https:"));
	}
	
	public static ServerWebResponse ResponseFactory()
	{
		return new IapCompleteIapPurchaseAppleResponse();
	}
	
}
