/*
 * Posts an empty form to Gacha.do and pairs the call with GachaResponse. Create wraps the private
 * constructor, which only binds the two factory delegates because the call takes no parameters.
 * RequestFactory supplies NetworkContext.baseURL at call time, and RequestFactory_Common builds
 * the session-bound SIM request named "Gacha".
 */
using UnityEngine;

//ガチャ一覧取得
public class GachaRequest : ServerWebRequestFunctions
{
	private GachaRequest()
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
	}
	
	public static GachaRequest Create()
	{
		return new GachaRequest();
	}
	
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "Gacha.do";
		WWWForm form = new WWWForm();
		ServerWebRequest req = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "Gacha", funcs);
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
		return new GachaResponse();
	}
	
}
