/*
 * Builds the request for TutorialStatus.do, carrying one status string. Create passes the string
 * to the private constructor, which stores it and registers RequestFactory and ResponseFactory
 * with the base class. RequestFactory supplies NetworkContext.baseURL to RequestFactory_Common.
 * That method posts the status as a form field, flagged with sessionExist and the SIM server type.
 */
using UnityEngine;
public class TutorialStatusRequest : ServerWebRequestFunctions
{
    public string status;

    private TutorialStatusRequest(string status)
        : base()
    {
        this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(this.RequestFactory);
        this.RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(ResponseFactory);
        this.status = status;
    }

    public static TutorialStatusRequest Create(string status)
    {
        return new TutorialStatusRequest(status);
    }

    public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
    {
        // リクエスト用URLを設定
        var url = stBaseURL + "TutorialStatus.do";
        // リクエストを作る
        var form = new WWWForm();
        // The status string goes into the form unchanged, with no check or conversion.
        form.AddField("status", this.status);
        var req = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, 
        																	errmsgHandler, errmsgHandlerFatal,
        																	"TutorialStatus", funcs);
        req.sessionExist = true;
        req.ServerType = SERVER_TYPE.SIM;
        return req;
    }
    /// <summary>
    /// The base URL is joined by plain concatenation, so it must end with the separator the
    /// endpoint path needs.
    /// </summary>
    public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
    {
        return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
    }

    // レスポンス用ハンドラ
    public static ServerWebResponse ResponseFactory()
    {
        return new TutorialStatusResponse();	// アプリ側のレスポンス形式を指定
    }

}
