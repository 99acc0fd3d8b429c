/*
 * Builds the client request for the QuestDramaList endpoint from one quest id. Create stores it,
 * and the private constructor binds RequestFactory and ResponseFactory as the base class's
 * delegates. RequestFactory supplies NetworkContext.baseURL to RequestFactory_Common, which posts
 * quest_id in a session-bound SIM request. The reply is parsed into a QuestDramaListResponse.
 */
using UnityEngine;

public class QuestDramaListRequest : ServerWebRequestFunctions
{
	public int quest_id;  // クエストID

	private QuestDramaListRequest(int quest_id)
	{
		ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
		RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(ResponseFactory);
		this.quest_id = quest_id;
	}

	public static QuestDramaListRequest Create(int quest_id)
	{
		return new QuestDramaListRequest(quest_id);
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate , ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "QuestDramaList.do";
		WWWForm form = new WWWForm();

		// The int id is sent as decimal text; for example 7 posts quest_id="7".
		form.AddField("quest_id", quest_id.ToString());

		// "QuestDramaList" is the label given to ServerWebRequest with the caller's handlers.
		ServerWebRequest obj = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "QuestDramaList", funcs);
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
		return new QuestDramaListResponse();
	}
}
