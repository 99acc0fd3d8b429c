/*
 * Builds the client request for the CardCompose endpoint from a base card id and an array of
 * material ids. Create stores both, and the private constructor binds RequestFactory and
 * ResponseFactory as the base class's delegates. RequestFactory_Common posts base_id once and each
 * material as its own repeated field under a SIM, session-bound request. The reply is parsed into
 * a CardComposeResponse.
 */
using UnityEngine;

public class CardComposeRequest : ServerWebRequestFunctions
{
	public long base_id;
	public long[] material_list;

	private CardComposeRequest(long base_id, long[] material_list)
	{
		ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
		RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(ResponseFactory);
		this.base_id = base_id;
		// The caller's array is stored as given, so changes the caller makes to it before the form
		// is built will be sent.
		this.material_list = material_list;
	}

	public static CardComposeRequest Create(long base_id, long[] material_list)
	{
		return new CardComposeRequest(base_id, material_list);
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate , ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "CardCompose.do";
		WWWForm form = new WWWForm();

		form.AddField("base_id", base_id.ToString());
		// Repeated names carry the list. For example, materials {10, 20} add two material_list
		// fields, "10" then "20". A null or empty array adds none, leaving only base_id in the
		// form.
		if (material_list != null) {
			int count = material_list.Length;
			if (count > 0) {
				for (int i = 0; i < count; i++) {
					form.AddField("material_list", material_list[i].ToString());
				}
			}
		}

		ServerWebRequest obj = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "CardCompose", funcs);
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
		return new CardComposeResponse();
	}
}
