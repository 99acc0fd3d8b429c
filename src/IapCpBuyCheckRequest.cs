/// <summary>
/// Sends platform, store and product_id to iap/CpBuyCheck.do with sessionExist true and
/// SERVER_TYPE.SIM. The private constructor, reached only through Create, sets the inherited
/// delegates to RequestFactory and ResponseFactory. RequestFactory uses NetworkContext.baseURL as
/// it is. RequestFactory_Common appends the path, fills the form and tags the request
/// "IapCpBuyCheck" so it pairs with IapCpBuyCheckResponse.
/// </summary>
public class IapCpBuyCheckRequest : ServerWebRequestFunctions
{
	public int platform;
	public int store;
	public string product_id;
	
	private IapCpBuyCheckRequest(int platform, int store, string product_id)
	{
		this.ReqFactoryDelegate = this.RequestFactory;
		this.RespFactoryDelegate = ResponseFactory;
		this.platform = platform;
		this.store = store;
		this.product_id = product_id;
	}
	
	public static IapCpBuyCheckRequest Create(int platform, int store, string product_id)
	{
		return new IapCpBuyCheckRequest(platform, store, product_id);
	}
	
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string endpointUrl = stBaseURL + "iap/CpBuyCheck.do";
		
		UnityEngine.WWWForm form = new UnityEngine.WWWForm();
		// platform and store go out as decimal text, so a store of 2 becomes "2"; product_id is
		// added as given.
		form.AddField ("platform", this.platform.ToString());
		form.AddField ("store", this.store.ToString());
		form.AddField ("product_id", this.product_id);
		ServerWebRequest req = new ServerWebRequest(endpointUrl, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "IapCpBuyCheck", funcs);
		// Set true, as on every request in this group except Login.
		req.sessionExist = true;
		req.ServerType = SERVER_TYPE.SIM;
		return req;
	}
	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}
	public static ServerWebResponse ResponseFactory()
	{
		return new IapCpBuyCheckResponse();
	}
}
