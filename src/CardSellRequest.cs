/*
 * Builds the client request for the CardSell endpoint from an array of card ids. Create stores the
 * array, and the private constructor binds RequestFactory and ResponseFactory as the base class's
 * delegates. RequestFactory supplies NetworkContext.baseURL to RequestFactory_Common, which posts
 * each id as a repeated card_list field. The reply is parsed into a CardSellResponse.
 */
using UnityEngine;

public class CardSellRequest : ServerWebRequestFunctions
{
	public long[] card_list;

	private CardSellRequest(long[] card_list)
	{
		ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
		RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(ResponseFactory);
		this.card_list = card_list;
	}

	public static CardSellRequest Create(long[] card_list)
	{
		return new CardSellRequest(card_list);
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate , ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "CardSell.do";
		WWWForm form = new WWWForm();

		// For example, ids {3, 8} post card_list "3" and then "8". A null or empty array leaves
		// the form with no fields.
		if (card_list != null) {
			int count = card_list.Length;
			if (count > 0) {
				for (int i = 0; i < count; i++) {
					form.AddField("card_list", card_list[i].ToString());
				}
			}
		}

		// The request is session-bound and routed to the SIM server type.
		ServerWebRequest obj = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "CardSell", funcs);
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
		return new CardSellResponse();
	}
}
