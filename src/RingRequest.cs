/// <summary>
/// Builds the argument-less request to Ring.do; the WWWForm is created but gets no fields. The
/// private constructor leaves Create as the only way to build one. The constructor registers
/// RequestFactory and the static ResponseFactory with the base class. RequestFactory passes the
/// plain NetworkContext.baseURL to RequestFactory_Common. That method tags the request "Ring" and
/// marks it as session-bound on SERVER_TYPE.SIM. ResponseFactory supplies a new RingResponse to
/// hold the reply.
/// </summary>
public class RingRequest : ServerWebRequestFunctions
{
    /// <summary>
    /// コンストラクタ
    /// </summary>
    private RingRequest()
    {
        this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(this.RequestFactory);
        this.RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(RingRequest.ResponseFactory);
    }

    static public RingRequest Create()
    {
        return new RingRequest();
    }

    public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
    {
        string url = stBaseURL + "Ring.do";
        UnityEngine.WWWForm form = new UnityEngine.WWWForm();
        ServerWebRequest request = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "Ring", funcs);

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
        return new RingResponse();
    }
}
