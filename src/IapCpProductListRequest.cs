/// <summary>
/// Requests iap/CpProductList.do with the platform and store integers and pairs the call with an
/// IapCpProductListResponse. Create calls the private constructor, which points the base delegates
/// at RequestFactory and ResponseFactory. RequestFactory forwards NetworkContext.baseURL without
/// changing the scheme. RequestFactory_Common builds the two-field form, names the request
/// "IapCpProductList", and sets sessionExist true and SERVER_TYPE.SIM.
/// </summary>
public class IapCpProductListRequest : ServerWebRequestFunctions
{
	public int platform;
	public int store;
	
	private IapCpProductListRequest(int platform, int store)
	{
		this.ReqFactoryDelegate = this.RequestFactory;
		this.RespFactoryDelegate = ResponseFactory;
		this.platform = platform;
		this.store = store;
	}
	
	public static IapCpProductListRequest Create(int platform, int store)
	{
		return new IapCpProductListRequest(platform, store);
	}
	
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		// The path is appended directly, so stBaseURL must end with a slash for a well-formed
		// address.
		string endpointUrl = stBaseURL + "iap/CpProductList.do";
		
		UnityEngine.WWWForm form = new UnityEngine.WWWForm();
		form.AddField ("platform", this.platform.ToString());
		form.AddField ("store", this.store.ToString());
		ServerWebRequest req = new ServerWebRequest(endpointUrl, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "IapCpProductList", funcs);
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
		return new IapCpProductListResponse();
	}
}
