/// <summary>
/// Prepares the iap/StartIapPurchaseGoogle.do call, which sends the same five fields as the Apple
/// start call. The private constructor, reached through Create, copies lang, platform, store,
/// bundle_id and product_id. It also sets ReqFactoryDelegate and RespFactoryDelegate to this
/// class's factories. RequestFactory hands RequestFactory_Common a base URL with http: turned into
/// https:. RequestFactory_Common appends the path, builds the form and returns a SERVER_TYPE.SIM
/// request with sessionExist true, whose reply becomes an IapStartIapPurchaseGoogleResponse.
/// </summary>
public class IapStartIapPurchaseGoogleRequest : ServerWebRequestFunctions
{
	public int lang;
	public int platform;
	public int store;
	public string bundle_id;
	public string product_id;
	
	private IapStartIapPurchaseGoogleRequest(int lang, int platform, int store, string bundle_id, string product_id)
	{
		this.ReqFactoryDelegate = this.RequestFactory;
		this.RespFactoryDelegate = ResponseFactory;
		this.lang = lang;
		this.platform = platform;
		this.store = store;
		this.bundle_id = bundle_id;
		this.product_id = product_id;
	}
	
	public static IapStartIapPurchaseGoogleRequest Create(int lang, int platform, int store, string bundle_id, string product_id)
	{
		return new IapStartIapPurchaseGoogleRequest(lang, platform, store, bundle_id, product_id);
	}
	
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string endpointUrl = stBaseURL + "iap/StartIapPurchaseGoogle.do";
		
		UnityEngine.WWWForm form = new UnityEngine.WWWForm();
		form.AddField ("lang", this.lang.ToString());
		form.AddField ("platform", this.platform.ToString());
		form.AddField ("store", this.store.ToString());
		form.AddField ("bundle_id", this.bundle_id);
		form.AddField ("product_id", this.product_id);
		// The name "IapStartIapPurchaseGoogle" matches the __type set by the response constructor.
		ServerWebRequest req = new ServerWebRequest(endpointUrl, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "IapStartIapPurchaseGoogle", funcs);
		req.sessionExist = true;
		req.ServerType = SERVER_TYPE.SIM;
		return req;
	}
	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		// Every "http:" in the base URL becomes "https:" before the path is appended.
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL.Replace("http:", "https:"));
	}
	public static ServerWebResponse ResponseFactory()
	{
		return new IapStartIapPurchaseGoogleResponse();
	}
}
