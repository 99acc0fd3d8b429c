/*
 * Builds the client request for the AbilitySlotSet endpoint. Create stores a base id, an add id
 * and a slot number, and the private constructor registers RequestFactory and ResponseFactory as
 * the delegates the ServerWebRequestFunctions base class calls. RequestFactory supplies
 * NetworkContext.baseURL to RequestFactory_Common, which posts the three values as form fields.
 * The reply is parsed into a fresh AbilitySlotSetResponse.
 */
using UnityEngine;

public class AbilitySlotSetRequest : ServerWebRequestFunctions
{
	public long base_id;
	public long add_id;
	public int slot_no;

	private AbilitySlotSetRequest(long base_id, long add_id, int slot_no)
	{
		// Both delegates are bound here, before any field is set, so the instance is usable only
		// once construction finishes.
		ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
		RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(ResponseFactory);
		this.base_id = base_id;
		this.add_id = add_id;
		this.slot_no = slot_no;
	}

	public static AbilitySlotSetRequest Create(long base_id, long add_id, int slot_no)
	{
		return new AbilitySlotSetRequest(base_id, add_id, slot_no);
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate , ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		// The endpoint name is appended with no separator added, so stBaseURL must already end
		// where the path begins.
		string url = stBaseURL + "AbilitySlotSet.do";
		WWWForm form = new WWWForm();

		// Each value goes out as its ToString text; for example slot_no 3 becomes the field
		// slot_no with value "3".
		form.AddField("base_id", base_id.ToString());
		form.AddField("add_id", add_id.ToString());
		form.AddField("slot_no", slot_no.ToString());

		ServerWebRequest obj = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "AbilitySlotSet", funcs);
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
		return new AbilitySlotSetResponse();
	}
}
