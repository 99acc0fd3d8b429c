/*
 * Builds the client request for the CardComposeSimulate endpoint. It takes the same inputs as the
 * compose request: a base card id and an array of material ids. Create and the private constructor
 * store them and bind RequestFactory and ResponseFactory as the base class's delegates.
 * RequestFactory_Common posts the fields to CardComposeSimulate.do, and the reply is parsed into a
 * CardComposeSimulateResponse.
 */
using UnityEngine;

public class CardComposeSimulateRequest : ServerWebRequestFunctions
{
	public long base_id;
	public long[] material_list;

	private CardComposeSimulateRequest(long base_id, long[] material_list)
	{
		ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
		RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(ResponseFactory);
		this.base_id = base_id;
		this.material_list = material_list;
	}

	public static CardComposeSimulateRequest Create(long base_id, long[] material_list)
	{
		return new CardComposeSimulateRequest(base_id, material_list);
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate , ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "CardComposeSimulate.do";
		WWWForm form = new WWWForm();

		form.AddField("base_id", base_id.ToString());
		// Each material id becomes a separate material_list field, in array order; for example {5,
		// 7, 9} sends three. A null or zero-length array sends no material_list field at all.
		if (material_list != null) {
			int count = material_list.Length;
			if (count > 0) {
				for (int i = 0; i < count; i++) {
					form.AddField("material_list", material_list[i].ToString());
				}
			}
		}

		// The form layout matches CardComposeRequest. Only the endpoint path and the
		// "CardComposeSimulate" label differ.
		ServerWebRequest obj = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "CardComposeSimulate", funcs);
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
		return new CardComposeSimulateResponse();
	}
}
