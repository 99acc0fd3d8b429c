/*
 * Posts an fcode to FriendSearch.do and pairs the call with FriendSearchResponse. Create wraps the
 * private constructor, which stores fcode and binds the factory delegates to this instance.
 * Because of that binding, a later change to the public field still reaches the form built by
 * RequestFactory_Common.
 */
using UnityEngine;

public class FriendSearchRequest : ServerWebRequestFunctions
{
	public long fcode;
	private FriendSearchRequest(long fcode)
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.fcode = fcode;
	}
	
	public static FriendSearchRequest Create(long fcode)
	{
		return new FriendSearchRequest(fcode);
	}
	
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "FriendSearch.do";
		WWWForm form = new WWWForm();
		// As a long, the value keeps all its digits through ToString, so 123456789012 is sent as
		// "123456789012".
		form.AddField("fcode", fcode.ToString());
		ServerWebRequest req = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "FriendSearch", funcs);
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
		return new FriendSearchResponse();
	}
	
}
