/// <summary>
/// Wraps a single uuid field as a POST to iap/ConfirmIapUnderAge.do. Create runs the private
/// constructor, which plugs RequestFactory and ResponseFactory into the base delegates.
/// RequestFactory passes NetworkContext.baseURL unchanged to RequestFactory_Common, which builds
/// the form and a request with sessionExist true and SERVER_TYPE.SIM. The reply is read into
/// IapConfirmIapUnderAgeResponse.
/// </summary>
public class IapConfirmIapUnderAgeRequest : ServerWebRequestFunctions
{
	public string uuid;
	
	private IapConfirmIapUnderAgeRequest(string uuid)
	{
		this.ReqFactoryDelegate = this.RequestFactory;
		this.RespFactoryDelegate = ResponseFactory;
		this.uuid = uuid;
	}
	
	public static IapConfirmIapUnderAgeRequest Create(string uuid)
	{
		return new IapConfirmIapUnderAgeRequest(uuid);
	}
	
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		// Unlike the purchase calls, the base URL keeps whatever scheme NetworkContext holds,
		// because RequestFactory does no http: to https: swap.
		string endpointUrl = stBaseURL + "iap/ConfirmIapUnderAge.do";
		
		UnityEngine.WWWForm form = new UnityEngine.WWWForm();
		form.AddField ("uuid", this.uuid);
		ServerWebRequest req = new ServerWebRequest(endpointUrl, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "IapConfirmIapUnderAge", funcs);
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
		return new IapConfirmIapUnderAgeResponse();
	}
}
