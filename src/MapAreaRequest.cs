/// <summary>
/// Sends one area_id to MapArea.do, outside the iap/ path, with sessionExist true and
/// SERVER_TYPE.SIM. Create calls the private constructor, which stores area_id and plugs
/// RequestFactory and ResponseFactory into the base delegates. RequestFactory uses
/// NetworkContext.baseURL without a scheme change. RequestFactory_Common builds the one-field form
/// and names the request "MapArea" to pair with MapAreaResponse.
/// </summary>
public class MapAreaRequest : ServerWebRequestFunctions
{
	public int area_id;
	
	private MapAreaRequest(int area_id)
	{
		this.ReqFactoryDelegate = this.RequestFactory;
		this.RespFactoryDelegate = ResponseFactory;
		this.area_id = area_id;
	}
	
	public static MapAreaRequest Create(int area_id)
	{
		return new MapAreaRequest(area_id);
	}
	
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string endpointUrl = stBaseURL + "MapArea.do";
		
		UnityEngine.WWWForm form = new UnityEngine.WWWForm();
		// area_id goes out as decimal text, so 12 becomes "12".
		form.AddField ("area_id", this.area_id.ToString());
		ServerWebRequest req = new ServerWebRequest(endpointUrl, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "MapArea", funcs);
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
		return new MapAreaResponse();
	}
}
