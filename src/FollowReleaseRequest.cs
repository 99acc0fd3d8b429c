/*
 * Posts fid to FollowRelease.do and pairs the call with FollowReleaseResponse. The private
 * constructor stores fid and binds both factory delegates. RequestFactory later reads
 * NetworkContext.baseURL and passes it, with the caller's handlers, to RequestFactory_Common,
 * which builds the form, names the request "FollowRelease" and marks it as session-bound on the
 * SIM server type.
 */
using UnityEngine;

//推したプレイヤーを解除する
public class FollowReleaseRequest : ServerWebRequestFunctions
{
	public int fid;
	private FollowReleaseRequest(int fid)
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.fid = fid;
	}
	
	public static FollowReleaseRequest Create(int fid)
	{
		return new FollowReleaseRequest(fid);
	}
	
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "FollowRelease.do";
		WWWForm form = new WWWForm();
		// Sent as its ToString text, so 1234 goes out as "1234".
		form.AddField("fid", fid.ToString());
		ServerWebRequest req = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "FollowRelease", funcs);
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
		return new FollowReleaseResponse();
	}
	
}
