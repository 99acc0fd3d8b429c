/*
 * Builds the request for UserRecoverTp.do, which sends an empty form. The private constructor
 * registers RequestFactory and ResponseFactory as the base class delegates, so Create is the only
 * public way to get one. RequestFactory passes NetworkContext.baseURL to RequestFactory_Common,
 * which sets sessionExist and the SIM server type on the ServerWebRequest it returns.
 */
using UnityEngine;
public class UserRecoverTpRequest : ServerWebRequestFunctions
{

    private UserRecoverTpRequest()
        : base()
    {
        this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(this.RequestFactory);
        this.RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(ResponseFactory);
    }

    public static UserRecoverTpRequest Create()
    {
        return new UserRecoverTpRequest();
    }

    public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
    {
        // リクエスト用URLを設定
        var url = stBaseURL + "UserRecoverTp.do";
        // リクエストを作る
        var form = new WWWForm();
        var req = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate,
        																	errmsgHandler, errmsgHandlerFatal,
        																	"UserRecoverTp", funcs);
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
        // A new response object is made on each call, so replies never share parsed state.
        return new UserRecoverTpResponse();	// アプリ側のレスポンス形式を指定
    }

}
