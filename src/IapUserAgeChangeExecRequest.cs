/// <summary>
/// Posts a year and month to iap/UserAgeChangeExec.do and pairs the call with
/// IapUserAgeChangeExecResponse. Create runs the private constructor, which saves both integers and
/// connects RequestFactory and ResponseFactory to the base delegates. RequestFactory passes
/// NetworkContext.baseURL through unchanged. RequestFactory_Common builds the two-field form and a
/// request with sessionExist true and SERVER_TYPE.SIM.
/// </summary>
public class IapUserAgeChangeExecRequest : ServerWebRequestFunctions
{
	public int year;
	public int month;
	
	private IapUserAgeChangeExecRequest(int year, int month)
	{
		this.ReqFactoryDelegate = this.RequestFactory;
		this.RespFactoryDelegate = ResponseFactory;
		this.year = year;
		this.month = month;
	}
	
	public static IapUserAgeChangeExecRequest Create(int year, int month)
	{
		return new IapUserAgeChangeExecRequest(year, month);
	}
	
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string endpointUrl = stBaseURL + "iap/UserAgeChangeExec.do";
		
		UnityEngine.WWWForm form = new UnityEngine.WWWForm();
		// Both values are sent as plain decimal text with no range check, so a month of 3 goes out
		// as "3", not zero-padded.
		form.AddField ("year", this.year.ToString());
		form.AddField ("month", this.month.ToString());
		ServerWebRequest req = new ServerWebRequest(endpointUrl, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "IapUserAgeChangeExec", funcs);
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
		return new IapUserAgeChangeExecResponse();
	}
}
