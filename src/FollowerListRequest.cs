/*
 * Posts a limit value to FollowerList.do and pairs it with FollowerListResponse. The private
 * constructor stores limit and binds both factory delegates. RequestFactory reads
 * NetworkContext.baseURL at call time, and RequestFactory_Common builds the session-bound SIM
 * request named "FollowerList".
 */
using UnityEngine;

public class FollowerListRequest : ServerWebRequestFunctions
{
	public int limit;
	private FollowerListRequest(int limit)
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.limit = limit;
	}
	
	public static FollowerListRequest Create(int limit)
	{
		return new FollowerListRequest(limit);
	}
	
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "FollowerList.do";
		WWWForm form = new WWWForm();
		// The value is passed through with no range check here, so 20 is sent as "20", and 0 or a
		// negative value would be sent unchanged.
		form.AddField("limit", limit.ToString());
		ServerWebRequest req = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "FollowerList", funcs);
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
		return new FollowerListResponse();
	}
	
}
