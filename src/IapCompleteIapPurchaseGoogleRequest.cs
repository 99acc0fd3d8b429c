/// <summary>
/// Packages the fields for the iap/CompleteIapPurchaseGoogle.do call and turns them into a POST
/// form for ServerWebRequest. Create runs the private constructor, which copies the seven values
/// and wires RequestFactory and ResponseFactory into the inherited delegates. Through those
/// delegates the shared request code can build the web request and a matching empty
/// IapCompleteIapPurchaseGoogleResponse. RequestFactory forces https: on NetworkContext.baseURL and
/// hands off to RequestFactory_Common. That method appends the endpoint path, adds every field, and
/// marks the request with sessionExist true and SERVER_TYPE.SIM.
/// </summary>
public class IapCompleteIapPurchaseGoogleRequest : ServerWebRequestFunctions
{
	public int lang;
	public int platform;
	public int store;
	public string bundle_id;
	public string transaction_id;
	public string receipt_data;
	public int presentbox;
	
	private IapCompleteIapPurchaseGoogleRequest(int lang, int platform, int store, string bundle_id, string transaction_id, string receipt_data, int presentbox)
	{
		this.ReqFactoryDelegate = this.RequestFactory;
		this.RespFactoryDelegate = ResponseFactory;
		this.lang = lang;
		this.platform = platform;
		this.store = store;
		this.bundle_id = bundle_id;
		this.transaction_id = transaction_id;
		this.receipt_data = receipt_data;
		this.presentbox = presentbox;
	}
	
	public static IapCompleteIapPurchaseGoogleRequest Create(int lang, int platform, int store, string bundle_id, string transaction_id, string receipt_data, int presentbox)
	{
		return new IapCompleteIapPurchaseGoogleRequest(lang, platform, store, bundle_id, transaction_id, receipt_data, presentbox);
	}
	
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		// stBaseURL is joined with no separator, so it must already end in a slash.
		string endpointUrl = stBaseURL + "iap/CompleteIapPurchaseGoogle.do";
		
		UnityEngine.WWWForm form = new UnityEngine.WWWForm();
		form.AddField ("lang", this.lang.ToString());
		form.AddField ("platform", this.platform.ToString());
		form.AddField ("store", this.store.ToString());
		form.AddField ("bundle_id", this.bundle_id);
		form.AddField ("transaction_id", this.transaction_id);
		form.AddField ("receipt_data", this.receipt_data);
		form.AddField ("presentbox", this.presentbox.ToString());
		// The name "IapCompleteIapPurchaseGoogle" matches the __type set by
		// IapCompleteIapPurchaseGoogleResponse.
		ServerWebRequest req = new ServerWebRequest(endpointUrl, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "IapCompleteIapPurchaseGoogle", funcs);
		req.sessionExist = true;
		req.ServerType = SERVER_TYPE.SIM;
		return req;
	}
	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		// String.Replace swaps every "http:" in the base URL, not only the scheme. A base that
		// already starts with https: contains no "http:" and passes through unchanged.
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL.Replace("http:", "https:"));
	}
	public static ServerWebResponse ResponseFactory()
	{
		return new IapCompleteIapPurchaseGoogleResponse();
	}
}
