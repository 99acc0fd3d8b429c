/*
 * Builds the client request for the CardLock endpoint from two arrays of card ids, one to lock and
 * one to unlock. Create and the private constructor store both arrays and bind RequestFactory and
 * ResponseFactory as the base class's delegates. RequestFactory_Common writes every lock id and
 * then every unlock id as repeated form fields. The reply is parsed into a CardLockResponse.
 */
using UnityEngine;

public class CardLockRequest : ServerWebRequestFunctions
{
	public long[] lock_list;
	public long[] unlock_list;

	private CardLockRequest(long[] lock_list, long[] unlock_list)
	{
		ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
		RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(ResponseFactory);
		this.lock_list = lock_list;
		this.unlock_list = unlock_list;
	}

	public static CardLockRequest Create(long[] lock_list, long[] unlock_list)
	{
		return new CardLockRequest(lock_list, unlock_list);
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate , ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		// Only the endpoint path is fixed here. The form is built from the two id lists.
		string url = stBaseURL + "CardLock.do";
		WWWForm form = new WWWForm();

		// Each list is checked on its own, so either may be null or empty. For example, lock {1,
		// 2} with unlock null posts lock_list "1" and "2" and no unlock_list; if both are null,
		// the form has no fields.
		if (lock_list != null) {
			int count = lock_list.Length;
			if (count > 0) {
				for (int i = 0; i < count; i++) {
					form.AddField("lock_list", lock_list[i].ToString());
				}
			}
		}
		// Unlock ids are always appended after all lock ids, in their array order.
		if (unlock_list != null) {
			int count = unlock_list.Length;
			if (count > 0) {
				for (int i = 0; i < count; i++) {
					form.AddField("unlock_list", unlock_list[i].ToString());
				}
			}
		}

		ServerWebRequest obj = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "CardLock", funcs);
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
		return new CardLockResponse();
	}
}
