/*
 * Builds the client request for the AlbumCardList endpoint. The only input is an integer type,
 * which Create stores. The private constructor binds RequestFactory and ResponseFactory as the
 * base class's delegates. RequestFactory uses NetworkContext.baseURL and defers to
 * RequestFactory_Common, and the reply is parsed into an AlbumCardListResponse.
 */
using UnityEngine;

public class AlbumCardListRequest : ServerWebRequestFunctions
{
	public int type;

	private AlbumCardListRequest(int type)
	{
		ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
		RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(ResponseFactory);
		this.type = type;
	}

	public static AlbumCardListRequest Create(int type)
	{
		return new AlbumCardListRequest(type);
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate , ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "AlbumCardList.do";
		WWWForm form = new WWWForm();

		// The type is sent as its decimal text; for example type 2 posts type="2".
		form.AddField("type", type.ToString());

		// The request is flagged as needing a session and is routed to the SIM server type.
		ServerWebRequest obj = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "AlbumCardList", funcs);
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
		return new AlbumCardListResponse();
	}
}
