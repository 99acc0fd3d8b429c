/*
 * Posts one medal_shop_id to the MedalChangeExec endpoint and holds the reply. Create builds the
 * request, and its private constructor binds RequestFactory and the static ResponseFactory to the
 * inherited delegates. RequestFactory writes the id as a form field, adds the endpoint name to
 * NetworkContext.baseURL and marks the request session-bound with server type SIM. The
 * MedalChangeExecResponse it pairs with is filled by a helper parser that ParseResponse drives one
 * step at a time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MedalChangeExecRequest : ServerWebRequestFunctions
{
    public int medal_shop_id;
	
	/// <summary>
	/// Private, so Create is the only way to get an instance. The delegates are bound here, so
	/// every instance carries its own request builder and response maker.
	/// </summary>
	private MedalChangeExecRequest(int medal_shop_id) {
		ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
		RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(ResponseFactory);
        this.medal_shop_id = medal_shop_id;
	}
	public static MedalChangeExecRequest Create( int medal_shop_id ) {
		return new MedalChangeExecRequest( medal_shop_id );
	}
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		// The endpoint name is appended with no separator, so stBaseURL must already end with the
		// path separator the server expects.
		string url = stBaseURL + "MedalChangeExec.do";
		WWWForm form = new WWWForm();
        form.AddField("medal_shop_id", medal_shop_id.ToString());
        ServerWebRequest ret = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "MedalChangeExec", funcs);
        ret.sessionExist = true;
		ret.ServerType = SERVER_TYPE.SIM;	
		return ret;
	}
	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}
	public static ServerWebResponse ResponseFactory() {
        return new MedalChangeExecResponse();
	}
}

public class MedalChangeExecResponse : ServerWebResponse
{
    public int medal_num;
    public MedalShopLineupData medal_shop;
    
	public MedalChangeExecResponse() {
        medal_num = 0;
        medal_shop = new MedalShopLineupData();
		__type = "MedalChangeExec";
	}
	
	/// <summary>
	/// Only MoveNext is inside the try, because C# does not allow yield return inside a try block
	/// that has a catch. A parser exception goes to SetException and ends the loop instead of
	/// escaping to whoever drives this enumerator.
	/// </summary>
	public override IEnumerator ParseResponse( Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_MedalChangeExecResponse(dictionary,this);
		while(true) {
			try {
				if (!e.MoveNext())
					break;
			}
			catch (System.Exception ex) {
				SetException(ex);
				break;
			}
			yield return e;
		}
	}
}
