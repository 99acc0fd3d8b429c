/*
 * Builds the request for TutorialQuestEntry.do, which sends an empty form. The private constructor
 * registers RequestFactory and ResponseFactory as the base class delegates, and Create returns a
 * new instance. RequestFactory supplies NetworkContext.baseURL to RequestFactory_Common, which
 * sets sessionExist and the SIM server type on the ServerWebRequest it returns.
 */
using UnityEngine;
public class TutorialQuestEntryRequest : ServerWebRequestFunctions
{

    private TutorialQuestEntryRequest()
        : base()
    {
        this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(this.RequestFactory);
        this.RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(ResponseFactory);
    }

    public static TutorialQuestEntryRequest Create()
    {
        return new TutorialQuestEntryRequest();
    }

    public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
    {
        // リクエスト用URLを設定
        var url = stBaseURL + "TutorialQuestEntry.do";
        // リクエストを作る
        var form = new WWWForm();
        var req = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate,
        																	errmsgHandler, errmsgHandlerFatal,
        																	"TutorialQuestEntry", funcs);
        req.sessionExist = true;
        req.ServerType = SERVER_TYPE.SIM;
        return req;
    }
    /// <summary>
    /// The base URL is joined by plain concatenation, so it must already end with the separator the
    /// endpoint needs.
    /// </summary>
    public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
    {
        return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
    }

    // レスポンス用ハンドラ
    public static ServerWebResponse ResponseFactory()
    {
        return new TutorialQuestEntryResponse();	// アプリ側のレスポンス形式を指定
    }

}
