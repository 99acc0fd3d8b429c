/*
 * Builds the client request for the DramaView endpoint from one drama id. Create stores it, and
 * the private constructor binds RequestFactory and ResponseFactory as the base class's delegates.
 * RequestFactory passes NetworkContext.baseURL to RequestFactory_Common, which posts drama_id and
 * marks the request session-bound for the SIM server. The reply is parsed into a
 * DramaViewResponse.
 */
using UnityEngine;

public class DramaViewRequest : ServerWebRequestFunctions
{
	public long drama_id;  // ドラマID

	private DramaViewRequest(long drama_id)
	{
		ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
		RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(ResponseFactory);
		this.drama_id = drama_id;
	}

	public static DramaViewRequest Create(long drama_id)
	{
		return new DramaViewRequest(drama_id);
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate , ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "DramaView.do";
		WWWForm form = new WWWForm();

		// The long id is sent as decimal text; for example 42 posts drama_id="42".
		form.AddField("drama_id", drama_id.ToString());

		// "DramaView" is the label given to ServerWebRequest along with the caller's handlers.
		ServerWebRequest obj = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "DramaView", funcs);
		obj.sessionExist = true;
		obj.ServerType = SERVER_TYPE.SIM;
		return obj;
	}

	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new DramaViewResponse();
	}
}
