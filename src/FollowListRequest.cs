/*
 * Builds a parameterless POST to FollowList.do, marked with sessionExist true and ServerType SIM,
 * and pairs it with FollowListResponse through the two delegates set in the private constructor.
 * Create is the only way to obtain an instance from outside the class, and RequestFactory supplies
 * NetworkContext.baseURL as it stands when it is called.
 */
using UnityEngine;

public class FollowListRequest : ServerWebRequestFunctions
{
	private FollowListRequest()
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
	}
	
	public static FollowListRequest Create()
	{
		return new FollowListRequest();
	}
	
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "FollowList.do";
		// The form carries no fields, yet the request is still built around a WWWForm like every
		// other endpoint here.
		WWWForm form = new WWWForm();
		ServerWebRequest req = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "FollowList", funcs);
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
		return new FollowListResponse();
	}
	
}
