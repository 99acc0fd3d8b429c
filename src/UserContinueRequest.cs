/*
 * Builds the request for UserContinue.do, carrying one int named type. Create passes it to the
 * private constructor, which stores it and registers RequestFactory and ResponseFactory as the
 * base class delegates. RequestFactory supplies NetworkContext.baseURL to RequestFactory_Common.
 * That method writes type into the form and returns a ServerWebRequest flagged with sessionExist
 * and the SIM server type.
 */
using UnityEngine;
public class UserContinueRequest : ServerWebRequestFunctions
{
    public int type;

    private UserContinueRequest(int type)
        : base()
    {
        this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(this.RequestFactory);
        this.RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(ResponseFactory);
        this.type = type;
    }

    public static UserContinueRequest Create(int type)
    {
        return new UserContinueRequest(type);
    }

    public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
    {
        // リクエスト用URLを設定
        var url = stBaseURL + "UserContinue.do";
        // リクエストを作る
        var form = new WWWForm();
        // The int is sent as decimal text; for example, type 2 becomes the field value "2".
        form.AddField("type", this.type.ToString());
        var req = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate,
        																	errmsgHandler, errmsgHandlerFatal,
        																	"UserContinue", funcs);
        req.sessionExist = true;
        req.ServerType = SERVER_TYPE.SIM;
        return req;
    }
    /// <summary>
    /// The base URL is joined by plain concatenation, so it must already end with the separator the
    /// path needs.
    /// </summary>
    public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
    {
        return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
    }

    // レスポンス用ハンドラ
    public static ServerWebResponse ResponseFactory()
    {
        return new UserContinueResponse();	// アプリ側のレスポンス形式を指定
    }

}
