/// <summary>
/// Builds the iap/StartIapPurchaseApple.do call from lang, platform, store, bundle_id and
/// product_id. Create reaches the private constructor, which stores the values and wires
/// RequestFactory and ResponseFactory into the inherited delegates. RequestFactory turns http: into
/// https: in NetworkContext.baseURL and delegates to RequestFactory_Common. That method appends the
/// path, writes the five form fields and returns a request named "IapStartIapPurchaseApple" with
/// sessionExist true. Its reply is parsed into IapStartIapPurchaseAppleResponse.
/// </summary>
public class IapStartIapPurchaseAppleRequest : ServerWebRequestFunctions
{
	public int lang;
	public int platform;
	public int store;
	public string bundle_id;
	public string product_id;
	
	private IapStartIapPurchaseAppleRequest(int lang, int platform, int store, string bundle_id, string product_id)
	{
		this.ReqFactoryDelegate = this.RequestFactory;
		this.RespFactoryDelegate = ResponseFactory;
		this.lang = lang;
		this.platform = platform;
		this.store = store;
		this.bundle_id = bundle_id;
		this.product_id = product_id;
	}
	
	public static IapStartIapPurchaseAppleRequest Create(int lang, int platform, int store, string bundle_id, string product_id)
	{
		return new IapStartIapPurchaseAppleRequest(lang, platform, store, bundle_id, product_id);
	}
	
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string endpointUrl = stBaseURL + "iap/StartIapPurchaseApple.do";
		
		UnityEngine.WWWForm form = new UnityEngine.WWWForm();
		// The three integers are converted with ToString, so a lang of 1 is posted as "1"; the two
		// strings are added unchanged.
		form.AddField ("lang", this.lang.ToString());
		form.AddField ("platform", this.platform.ToString());
		form.AddField ("store", this.store.ToString());
		form.AddField ("bundle_id", this.bundle_id);
		form.AddField ("product_id", this.product_id);
		ServerWebRequest req = new ServerWebRequest(endpointUrl, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "IapStartIapPurchaseApple", funcs);
		req.sessionExist = true;
		req.ServerType = SERVER_TYPE.SIM;
		return req;
	}
	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		// Replace rewrites every "http:" in the string, so an http: base becomes https: with the
		// same host, while an https: base is left alone.
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL.Replace("http:", "https:"));
	}
	public static ServerWebResponse ResponseFactory()
	{
		return new IapStartIapPurchaseAppleResponse();
	}
}
