/// <summary>
/// Posts one noah_id string to RegistNoahId.do with sessionExist true and SERVER_TYPE.SIM, and
/// pairs it with RegistNoahIdResponse. Create reaches the private constructor, which stores the
/// value and connects RequestFactory and ResponseFactory to the base delegates. RequestFactory
/// forwards NetworkContext.baseURL as it is. RequestFactory_Common appends the path, which has no
/// iap/ prefix, and builds the form.
/// </summary>
public class RegistNoahIdRequest : ServerWebRequestFunctions
{
	public string noah_id;
	
	private RegistNoahIdRequest(string noah_id)
	{
		this.ReqFactoryDelegate = this.RequestFactory;
		this.RespFactoryDelegate = ResponseFactory;
		this.noah_id = noah_id;
	}
	
	public static RegistNoahIdRequest Create(string noah_id)
	{
		return new RegistNoahIdRequest(noah_id);
	}
	
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string endpointUrl = stBaseURL + "RegistNoahId.do";
		
		UnityEngine.WWWForm form = new UnityEngine.WWWForm();
		// The string is added as given, with no trimming or check.
		form.AddField ("noah_id", this.noah_id);
		ServerWebRequest req = new ServerWebRequest(endpointUrl, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "RegistNoahId", funcs);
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
		return new RegistNoahIdResponse();
	}
}
