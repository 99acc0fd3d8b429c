/// <summary>
/// Builds the argument-less request to RaidList.do; the WWWForm stays empty. Instances come only
/// from Create, since the constructor is private. The constructor registers RequestFactory and the
/// static ResponseFactory with the base class. RequestFactory passes NetworkContext.baseURL
/// unchanged into RequestFactory_Common. That method sets the request as session-bound on
/// SERVER_TYPE.SIM under the tag "RaidList". ResponseFactory hands back a fresh RaidListResponse
/// for the reply.
/// </summary>
public class RaidListRequest : ServerWebRequestFunctions
{
    /// <summary>
    /// コンストラクタ
    /// </summary>
    private RaidListRequest()
    {
        this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(this.RequestFactory);
        this.RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(RaidListRequest.ResponseFactory);
    }

    static public RaidListRequest Create()
    {
        return new RaidListRequest();
    }

    public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
    {
        string url = stBaseURL + "RaidList.do";
        UnityEngine.WWWForm form = new UnityEngine.WWWForm();
        ServerWebRequest request = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "RaidList", funcs);

        request.sessionExist = true;
        request.ServerType = SERVER_TYPE.SIM;
        return request;
    }

    public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
    {
        return this.RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
    }

    static public ServerWebResponse ResponseFactory()
    {
        return new RaidListResponse();
    }
}
