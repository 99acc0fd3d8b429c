/*
 * Posts gacha_id, c and first to GachaExec.do and pairs the call with GachaExecResponse. The
 * private constructor stores the three ints and binds both factory delegates. RequestFactory later
 * supplies NetworkContext.baseURL, and RequestFactory_Common builds the session-bound SIM request
 * named "GachaExec".
 */
using UnityEngine;

//ガチャ実行
public class GachaExecRequest : ServerWebRequestFunctions
{
	public int gacha_id;
	public int c;
	public int first;
	private GachaExecRequest(int gacha_id, int c, int first)
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.gacha_id = gacha_id;
		this.c = c;
		this.first = first;
	}
	
	public static GachaExecRequest Create(int gacha_id, int c, int first)
	{
		return new GachaExecRequest(gacha_id, c, first);
	}
	
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "GachaExec.do";
		WWWForm form = new WWWForm();
		// The three fields are added in this order under their own names, each converted with
		// int.ToString, so Create(5, 10, 0) sends gacha_id=5, c=10 and first=0.
		form.AddField("gacha_id", gacha_id.ToString());
		form.AddField("c", c.ToString());
		form.AddField("first", first.ToString());
		ServerWebRequest req = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GachaExec", funcs);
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
		return new GachaExecResponse();
	}
	
}
