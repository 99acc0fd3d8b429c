/*
 * Builds the client request for the AbilitySlotTypeChange endpoint from a card id, a slot number
 * and an item id. Create is the only way to get an instance, and its constructor binds
 * RequestFactory and ResponseFactory as the base class's delegates. RequestFactory passes
 * NetworkContext.baseURL to RequestFactory_Common, which writes the three form fields and wraps
 * them in a session-bound SIM request. The answer is parsed into an AbilitySlotTypeChangeResponse.
 */
using UnityEngine;

public class AbilitySlotTypeChangeRequest : ServerWebRequestFunctions
{
	public long card_id;
	public int slot_no;
	public int item_id;

	private AbilitySlotTypeChangeRequest(long card_id, int slot_no, int item_id)
	{
		ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
		RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(ResponseFactory);
		this.card_id = card_id;
		this.slot_no = slot_no;
		this.item_id = item_id;
	}

	public static AbilitySlotTypeChangeRequest Create(long card_id, int slot_no, int item_id)
	{
		return new AbilitySlotTypeChangeRequest(card_id, slot_no, item_id);
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate , ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "AbilitySlotTypeChange.do";
		WWWForm form = new WWWForm();

		// The fields are added in a fixed order: card_id, then slot_no, then item_id.
		form.AddField("card_id", card_id.ToString());
		form.AddField("slot_no", slot_no.ToString());
		form.AddField("item_id", item_id.ToString());

		// The "AbilitySlotTypeChange" label is handed to ServerWebRequest together with the
		// caller's success, error and message handlers; sessionExist and ServerType are set
		// afterwards, before the object is returned.
		ServerWebRequest obj = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "AbilitySlotTypeChange", funcs);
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
		return new AbilitySlotTypeChangeResponse();
	}
}
