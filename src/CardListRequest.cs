/*
 * Builds the client request for the CardList endpoint. Its single integer input, party, is stored
 * by Create. The private constructor binds RequestFactory and ResponseFactory as the base class's
 * delegates. RequestFactory passes NetworkContext.baseURL to RequestFactory_Common, and the reply
 * is parsed into a CardListResponse.
 */
using UnityEngine;

public class CardListRequest : ServerWebRequestFunctions
{
	public int party;

	private CardListRequest(int party)
	{
		ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
		RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(ResponseFactory);
		this.party = party;
	}

	public static CardListRequest Create(int party)
	{
		return new CardListRequest(party);
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate , ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "CardList.do";
		WWWForm form = new WWWForm();

		// party is posted as its decimal text; for example party 1 posts "1".
		form.AddField("party", party.ToString());

		// Flagged as session-bound and sent to the SIM server type.
		ServerWebRequest obj = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "CardList", funcs);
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
		return new CardListResponse();
	}
}
