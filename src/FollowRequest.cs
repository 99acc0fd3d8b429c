/*
 * Posts a long fid to Follow.do and pairs the call with FollowResponse. Create wraps the private
 * constructor, which stores fid and binds both factory delegates to this instance. RequestFactory
 * then forwards the caller's handlers and the current NetworkContext.baseURL to
 * RequestFactory_Common.
 */
using UnityEngine;

public class FollowRequest : ServerWebRequestFunctions
{
	public long fid;
	private FollowRequest(long fid)
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.fid = fid;
	}
	
	public static FollowRequest Create(long fid)
	{
		return new FollowRequest(fid);
	}
	
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "Follow.do";
		WWWForm form = new WWWForm();
		// long.ToString writes the full 64-bit value, so an id above int.MaxValue, such as
		// 3000000000, is sent unchanged as "3000000000".
		form.AddField("fid", fid.ToString());
		ServerWebRequest req = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "Follow", funcs);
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
		return new FollowResponse();
	}
	
}
