/// <summary>
/// Builds the Login.do call from eight values: account, secure_id, check_code, uuid, platform,
/// store and the two data version strings. Create runs the private constructor, which stores them
/// and wires RequestFactory and ResponseFactory into the base delegates. RequestFactory switches
/// NetworkContext.baseURL to https: and calls RequestFactory_Common. That method posts the form to
/// a path with no iap/ prefix. Alone among these calls, it marks the request with sessionExist
/// false.
/// </summary>
public class LoginRequest : ServerWebRequestFunctions
{
	public string account;
	public string secure_id;
	public string check_code;
	public string uuid;
	public int platform;
	public int store;
	public string sv_data_ver;
	public string cl_data_ver;
	
	private LoginRequest(string account, string secure_id, string check_code, string uuid, int platform, int store, string sv_data_ver, string cl_data_ver)
	{
		this.ReqFactoryDelegate = this.RequestFactory;
		this.RespFactoryDelegate = ResponseFactory;
		this.account = account;
		this.secure_id = secure_id;
		this.check_code = check_code;
		this.uuid = uuid;
		this.platform = platform;
		this.store = store;
		this.sv_data_ver = sv_data_ver;
		this.cl_data_ver = cl_data_ver;
	}
	
	public static LoginRequest Create(string account, string secure_id, string check_code, string uuid, int platform, int store, string sv_data_ver, string cl_data_ver)
	{
		return new LoginRequest(account, secure_id, check_code, uuid, platform, store, sv_data_ver, cl_data_ver);
	}
	
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		// There is no iap/ segment here; the path sits directly under the base URL.
		string endpointUrl = stBaseURL + "Login.do";
		
		UnityEngine.WWWForm form = new UnityEngine.WWWForm();
		form.AddField ("account", this.account);
		form.AddField ("secure_id", this.secure_id);
		form.AddField ("check_code", this.check_code);
		form.AddField ("uuid", this.uuid);
		form.AddField ("platform", this.platform.ToString());
		form.AddField ("store", this.store.ToString());
		form.AddField ("sv_data_ver", this.sv_data_ver);
		form.AddField ("cl_data_ver", this.cl_data_ver);
		ServerWebRequest req = new ServerWebRequest(endpointUrl, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "Login", funcs);
		// False here, where every other request in this group sets true.
		req.sessionExist = false;
		req.ServerType = SERVER_TYPE.SIM;
		return req;
	}
	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		// An https: base passes through Replace untouched, while an http: base has its scheme
		// rewritten.
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL.Replace("http:", "https:"));
	}
	public static ServerWebResponse ResponseFactory()
	{
		return new LoginResponse();
	}
}
