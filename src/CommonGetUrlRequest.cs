/*
 * Builds the form POST for the common/GetUrl.do endpoint from a check_code and a platform value,
 * and pairs it with a CommonGetUrlResponse. The private constructor stores both arguments and
 * wires ReqFactoryDelegate and RespFactoryDelegate to this instance's factories. RequestFactory
 * later prefixes the current NetworkContext.baseURL and hands everything to RequestFactory_Common,
 * which assembles the ServerWebRequest.
 */
using UnityEngine;

public class CommonGetUrlRequest : ServerWebRequestFunctions
{
	public string check_code;
	public int platform;
	private CommonGetUrlRequest(string check_code, int platform)
	{
		// These delegates are bound to this instance, so the public fields are read when the
		// factory runs, not when Create returns.
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.check_code = check_code;
		this.platform = platform;
	}
	
	public static CommonGetUrlRequest Create(string check_code, int platform)
	{
		return new CommonGetUrlRequest(check_code, platform);
	}
	
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "common/GetUrl.do";
		WWWForm form = new WWWForm();
		form.AddField("check_code", check_code);
		form.AddField("platform", platform.ToString());
		ServerWebRequest req = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "CommonGetUrl", funcs);
		// This is the only request in this set built with sessionExist false; every other one sets
		// it true.
		req.sessionExist = false;
		req.ServerType = SERVER_TYPE.SIM;
		return req;
	}
	
	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}
	
	public static ServerWebResponse ResponseFactory()
	{
		return new CommonGetUrlResponse();
	}
	
}
