/*
 * Builds the client request for the CardEvolve endpoint from a base card id and an evolve id.
 * Create stores them, and the private constructor binds RequestFactory and ResponseFactory as the
 * base class's delegates. RequestFactory supplies NetworkContext.baseURL to RequestFactory_Common,
 * which posts both as form fields. The reply is parsed into a CardEvolveResponse.
 */
using UnityEngine;

public class CardEvolveRequest : ServerWebRequestFunctions
{
	public long base_id;
	public int evolve_id;

	private CardEvolveRequest(long base_id, int evolve_id)
	{
		ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
		RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(ResponseFactory);
		this.base_id = base_id;
		this.evolve_id = evolve_id;
	}

	public static CardEvolveRequest Create(long base_id, int evolve_id)
	{
		return new CardEvolveRequest(base_id, evolve_id);
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate , ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "CardEvolve.do";
		WWWForm form = new WWWForm();

		// base_id is a long and evolve_id an int, and both are posted as plain decimal text; for
		// example base_id 12 and evolve_id 4 post "12" and "4".
		form.AddField("base_id", base_id.ToString());
		form.AddField("evolve_id", evolve_id.ToString());

		// The request is marked session-bound and routed to the SIM server type.
		ServerWebRequest obj = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "CardEvolve", funcs);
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
		return new CardEvolveResponse();
	}
}
